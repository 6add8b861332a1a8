/*
 * Exposes Cannon_config entries through a Cannon_configModelImpl owned by each model instance;
 * GetElementById and GetAllElements simply return what the impl's GetElementById and GetAllElement
 * produce.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Cannon_configModel
    {
        private Cannon_configModelImpl modelImpl = new Cannon_configModelImpl();
        
        public Cannon_configModel()
        {
        }
        
        public Cannon_config GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Cannon_config> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
