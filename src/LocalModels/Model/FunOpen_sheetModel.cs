/*
 * Same forwarding shape for FunOpen_sheet: a FunOpen_sheetModelImpl is created in a field
 * initializer, and GetElementById and GetAllElements return exactly what the impl's corresponding
 * methods give back.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
    using LocalModels.Bean;
    using LocalModels.ModelImpl;
    
    public class FunOpen_sheetModel
    {
        private FunOpen_sheetModelImpl modelImpl = new FunOpen_sheetModelImpl();
        
        public FunOpen_sheetModel()
        {
        }
        
        public FunOpen_sheet GetElementById(int id)
        {
            return this.modelImpl.GetElementById(id);
        }
        
        public IList<FunOpen_sheet> GetAllElements()
        {
            return this.modelImpl.GetAllElement();
        }
    }
}
