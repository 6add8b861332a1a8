/*
 * Delegates Gift_Sheet1 reads to a private Gift_Sheet1ModelImpl built with the model; the id
 * lookup and the list of all elements are passed through unchanged.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Gift_Sheet1Model
    {
        private Gift_Sheet1ModelImpl modelImpl = new Gift_Sheet1ModelImpl();
        
        public Gift_Sheet1Model()
        {
        }
        
        public Gift_Sheet1 GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Gift_Sheet1> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
