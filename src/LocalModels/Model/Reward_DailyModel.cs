/*
 * Forwards Reward_Daily queries to a Reward_DailyModelImpl owned by this model; GetElementById and
 * GetAllElements add nothing beyond the single call into the impl.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Reward_DailyModel
    {
        private Reward_DailyModelImpl modelImpl = new Reward_DailyModelImpl();
        
        public Reward_DailyModel()
        {
        }
        
        public Reward_Daily GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Reward_Daily> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
