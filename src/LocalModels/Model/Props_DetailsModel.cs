/*
 * Wraps a Props_DetailsModelImpl built in a field initializer; GetElementById and GetAllElements
 * each make one forwarding call and return whatever the impl supplies, untouched.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Props_DetailsModel
    {
        private Props_DetailsModelImpl modelImpl = new Props_DetailsModelImpl();
        
        public Props_DetailsModel()
        {
        }
        
        public Props_Details GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Props_Details> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
