/*
 * Delegates Cannon_rush reads to a Cannon_rushModelImpl created alongside the model:
 * GetElementById hands the id to the impl, and GetAllElements maps onto the impl's GetAllElement
 * call.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Cannon_rushModel
    {
        private Cannon_rushModelImpl modelImpl = new Cannon_rushModelImpl();
        
        public Cannon_rushModel()
        {
        }
        
        public Cannon_rush GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Cannon_rush> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
