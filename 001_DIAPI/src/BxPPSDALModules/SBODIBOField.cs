/*
 * Wraps a DI API Field and passes its Name read and its Value reads and writes straight through to
 * the wrapped object.
 */
using SAPbobsCOM;


namespace BxPPSDALModules
{
    public class SBODIBOField
    {
        private Field myField;

        public SBODIBOField(Field field)
        {
            myField = field;
        }


        public string Name
        {
            get { return myField.Name; }
        }

        public object Value
        {
            get { return myField.Value; }
            set { myField.Value = value; }
        }
    }
}
