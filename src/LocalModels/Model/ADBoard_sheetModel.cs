/*
 * Thin wrapper over ADBoard_sheetModelImpl: the impl is created with each model, GetElementById
 * passes the id straight to it, and GetAllElements returns the impl's GetAllElement result
 * unchanged.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class ADBoard_sheetModel
    {
        private ADBoard_sheetModelImpl modelImpl = new ADBoard_sheetModelImpl();
        
        public ADBoard_sheetModel()
        {
        }
        
        public ADBoard_sheet GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<ADBoard_sheet> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
