/*
 * Delegates Role_Role lookups to a private Role_RoleModelImpl built with the model; the single-id
 * read and the full list come back exactly as the impl provides.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Role_RoleModel
    {
        private Role_RoleModelImpl modelImpl = new Role_RoleModelImpl();
        
        public Role_RoleModel()
        {
        }
        
        public Role_Role GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Role_Role> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
