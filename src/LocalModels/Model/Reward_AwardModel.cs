/*
 * Thin layer over a Reward_AwardModelImpl created with each instance; the id is forwarded as
 * given, and the full list comes from the impl's GetAllElement call unchanged.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Reward_AwardModel
    {
        private Reward_AwardModelImpl modelImpl = new Reward_AwardModelImpl();
        
        public Reward_AwardModel()
        {
        }
        
        public Reward_Award GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Reward_Award> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
