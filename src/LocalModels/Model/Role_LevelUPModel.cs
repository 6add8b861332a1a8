/*
 * Gives access to Role_LevelUP rows through a Role_LevelUPModelImpl created at construction,
 * forwarding the integer id and the all-elements request directly and returning the impl's
 * answers.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Role_LevelUPModel
    {
        private Role_LevelUPModelImpl modelImpl = new Role_LevelUPModelImpl();
        
        public Role_LevelUPModel()
        {
        }
        
        public Role_LevelUP GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Role_LevelUP> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
