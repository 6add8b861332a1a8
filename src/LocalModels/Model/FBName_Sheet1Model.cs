/*
 * Provides FBName_Sheet1 rows through an FBName_Sheet1ModelImpl owned by the model; each public
 * method is a single forwarding call, so any lookup behaviour comes from the impl.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class FBName_Sheet1Model
    {
        private FBName_Sheet1ModelImpl modelImpl = new FBName_Sheet1ModelImpl();
        
        public FBName_Sheet1Model()
        {
        }
        
        public FBName_Sheet1 GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<FBName_Sheet1> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
