/*
 * Wraps a private Cannon_chapterModelImpl created when the model is constructed; both public
 * methods add no logic, forwarding an integer id or a full-list request and returning the impl's
 * answer.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Cannon_chapterModel
    {
        private Cannon_chapterModelImpl modelImpl = new Cannon_chapterModelImpl();
        
        public Cannon_chapterModel()
        {
        }
        
        public Cannon_chapter GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Cannon_chapter> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
