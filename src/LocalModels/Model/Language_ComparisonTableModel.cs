/*
 * Gives read access to Language_ComparisonTable rows through a Language_ComparisonTableModelImpl
 * created with the model; GetElementById sends the id to the impl, and GetAllElements maps to its
 * GetAllElement, each returning the impl's value unchanged.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class Language_ComparisonTableModel
    {
        private Language_ComparisonTableModelImpl modelImpl = new Language_ComparisonTableModelImpl();
        
        public Language_ComparisonTableModel()
        {
        }
        
        public Language_ComparisonTable GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<Language_ComparisonTable> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
