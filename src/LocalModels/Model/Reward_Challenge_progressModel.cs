/*
 * Exposes Reward_Challenge_progress entries through a Reward_Challenge_progressModelImpl created
 * at construction; GetElementById hands the id to it, and GetAllElements forwards to
 * GetAllElement, returning each result exactly as the impl gives it.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Reward_Challenge_progressModel
    {
        private Reward_Challenge_progressModelImpl modelImpl = new Reward_Challenge_progressModelImpl();
        
        public Reward_Challenge_progressModel()
        {
        }
        
        public Reward_Challenge_progress GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Reward_Challenge_progress> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
