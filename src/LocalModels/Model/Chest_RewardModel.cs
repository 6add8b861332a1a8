/*
 * Wraps a Chest_RewardModelImpl constructed with each model instance; the integer id lookup and
 * the full-list read both go straight to the impl and come back unchanged.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Chest_RewardModel
    {
        private Chest_RewardModelImpl modelImpl = new Chest_RewardModelImpl();
        
        public Chest_RewardModel()
        {
        }
        
        public Chest_Reward GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Chest_Reward> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
