/*
 * Thin layer over Chest_ChestModelImpl, created in a field initializer; GetElementById and
 * GetAllElements each make one call to the impl and return its value as is.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Chest_ChestModel
    {
        private Chest_ChestModelImpl modelImpl = new Chest_ChestModelImpl();
        
        public Chest_ChestModel()
        {
        }
        
        public Chest_Chest GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Chest_Chest> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
