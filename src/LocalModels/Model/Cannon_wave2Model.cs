/*
 * Pass-through model for Cannon_wave2 rows; its Cannon_wave2ModelImpl exists from the moment the
 * model is constructed, and both public methods return the impl's results without any further
 * processing.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Cannon_wave2Model
    {
        private Cannon_wave2ModelImpl modelImpl = new Cannon_wave2ModelImpl();
        
        public Cannon_wave2Model()
        {
        }
        
        public Cannon_wave2 GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Cannon_wave2> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
