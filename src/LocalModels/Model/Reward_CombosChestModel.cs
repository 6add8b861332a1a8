/*
 * Wraps a Reward_CombosChestModelImpl that exists from the moment the model is built; single-row
 * lookup by id and whole-table retrieval are plain forwarding calls with no added checks.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Reward_CombosChestModel
    {
        private Reward_CombosChestModelImpl modelImpl = new Reward_CombosChestModelImpl();
        
        public Reward_CombosChestModel()
        {
        }
        
        public Reward_CombosChest GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Reward_CombosChest> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
