/*
 * Forwards Cannon_wave lookups to a private Cannon_waveModelImpl built with the model; the id goes
 * straight through, and the full list is whatever the impl's GetAllElement returns.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Cannon_waveModel
    {
        private Cannon_waveModelImpl modelImpl = new Cannon_waveModelImpl();
        
        public Cannon_waveModel()
        {
        }
        
        public Cannon_wave GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Cannon_wave> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
