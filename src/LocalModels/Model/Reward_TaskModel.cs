/*
 * Thin wrapper over Reward_TaskModelImpl, built with the model; both public methods are one-line
 * delegations, so their results are exactly what the impl returns.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Reward_TaskModel
    {
        private Reward_TaskModelImpl modelImpl = new Reward_TaskModelImpl();
        
        public Reward_TaskModel()
        {
        }
        
        public Reward_Task GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Reward_Task> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
