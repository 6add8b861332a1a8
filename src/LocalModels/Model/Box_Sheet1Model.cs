/*
 * Gives access to Box_Sheet1 rows by delegating to a Box_Sheet1ModelImpl built in a field
 * initializer; the id lookup and the full list come back exactly as the impl returns them.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Box_Sheet1Model
    {
        private Box_Sheet1ModelImpl modelImpl = new Box_Sheet1ModelImpl();
        
        public Box_Sheet1Model()
        {
        }
        
        public Box_Sheet1 GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Box_Sheet1> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
