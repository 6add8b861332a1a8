/*
 * Each Cannon_levelModel owns one Cannon_levelModelImpl from construction onward, and forwards
 * single-row lookups by id and whole-table reads to it without filtering or transforming the
 * results.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Cannon_levelModel
    {
        private Cannon_levelModelImpl modelImpl = new Cannon_levelModelImpl();
        
        public Cannon_levelModel()
        {
        }
        
        public Cannon_level GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Cannon_level> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
