/*
 * Each LevelBox_LevelBoxModel holds one LevelBox_LevelBoxModelImpl from construction and passes
 * single-id lookups and whole-table reads straight to it, so the results are exactly those of the
 * impl.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class LevelBox_LevelBoxModel
    {
        private LevelBox_LevelBoxModelImpl modelImpl = new LevelBox_LevelBoxModelImpl();
        
        public LevelBox_LevelBoxModel()
        {
        }
        
        public LevelBox_LevelBox GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<LevelBox_LevelBox> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
