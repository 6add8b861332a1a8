/*
 * Each Reward_LoginModel creates its Reward_LoginModelImpl in a field initializer and passes id
 * lookups and full-list requests straight to it, returning the impl's value unchanged.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Reward_LoginModel
    {
        private Reward_LoginModelImpl modelImpl = new Reward_LoginModelImpl();
        
        public Reward_LoginModel()
        {
        }
        
        public Reward_Login GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Reward_Login> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
