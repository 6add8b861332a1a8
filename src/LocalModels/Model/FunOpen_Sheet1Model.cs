/*
 * Each FunOpen_Sheet1Model builds its FunOpen_Sheet1ModelImpl on construction, then passes id
 * lookups and whole-table requests directly to it and returns the impl's results without change.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class FunOpen_Sheet1Model
    {
        private FunOpen_Sheet1ModelImpl modelImpl = new FunOpen_Sheet1ModelImpl();
        
        public FunOpen_Sheet1Model()
        {
        }
        
        public FunOpen_Sheet1 GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<FunOpen_Sheet1> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
