/*
 * Thin wrapper whose Ladder_RewardModelImpl exists from construction; lookups by integer id and
 * the full element list are both returned exactly as the impl produces them.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Ladder_RewardModel
    {
        private Ladder_RewardModelImpl modelImpl = new Ladder_RewardModelImpl();
        
        public Ladder_RewardModel()
        {
        }
        
        public Ladder_Reward GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Ladder_Reward> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
