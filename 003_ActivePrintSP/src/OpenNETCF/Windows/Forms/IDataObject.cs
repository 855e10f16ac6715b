/*
 * Contract for storing, checking and fetching data keyed by format string.
 */
namespace OpenNETCF.Windows.Forms
{
    internal interface IDataObject
    {
        object GetData(string format);
        bool GetDataPresent(string format);
        void SetData(string format, object data);
    }
}
