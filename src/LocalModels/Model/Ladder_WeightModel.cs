/*
 * Forwards Ladder_Weight queries to a Ladder_WeightModelImpl owned by each model instance, adding
 * no caching, filtering or checks of its own to either the id lookup or the list.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Ladder_WeightModel
    {
        private Ladder_WeightModelImpl modelImpl = new Ladder_WeightModelImpl();
        
        public Ladder_WeightModel()
        {
        }
        
        public Ladder_Weight GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Ladder_Weight> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
