/*
 * Wraps an Item_AwardModelImpl created at construction; both public methods are single calls into
 * it, so the behaviour for any given id is determined entirely by the impl.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Item_AwardModel
    {
        private Item_AwardModelImpl modelImpl = new Item_AwardModelImpl();
        
        public Item_AwardModel()
        {
        }
        
        public Item_Award GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Item_Award> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
