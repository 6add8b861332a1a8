/*
 * Provides RandItemIDs_Sheet1 rows by delegating to a RandItemIDs_Sheet1ModelImpl owned by the
 * model; both the integer id lookup and the all-elements list pass through without extra logic.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class RandItemIDs_Sheet1Model
    {
        private RandItemIDs_Sheet1ModelImpl modelImpl = new RandItemIDs_Sheet1ModelImpl();
        
        public RandItemIDs_Sheet1Model()
        {
        }
        
        public RandItemIDs_Sheet1 GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<RandItemIDs_Sheet1> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
