/*
 * Delegates Reward_Challenge reads to a private Reward_ChallengeModelImpl constructed alongside
 * the model; both public methods return the impl's results directly, so any lookup rules belong to
 * the impl.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Reward_ChallengeModel
    {
        private Reward_ChallengeModelImpl modelImpl = new Reward_ChallengeModelImpl();
        
        public Reward_ChallengeModel()
        {
        }
        
        public Reward_Challenge GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Reward_Challenge> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
