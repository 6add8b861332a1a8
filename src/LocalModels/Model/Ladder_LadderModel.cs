/*
 * Exposes Ladder_Ladder entries via a Ladder_LadderModelImpl that the model creates for itself;
 * GetElementById forwards the id and GetAllElements forwards to the impl's GetAllElement.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Ladder_LadderModel
    {
        private Ladder_LadderModelImpl modelImpl = new Ladder_LadderModelImpl();
        
        public Ladder_LadderModel()
        {
        }
        
        public Ladder_Ladder GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Ladder_Ladder> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
