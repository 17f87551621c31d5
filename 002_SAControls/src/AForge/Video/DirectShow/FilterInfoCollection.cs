using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using AForge.Video.DirectShow.Internals;

namespace AForge.Video.DirectShow
{
    /// <summary>
    /// Collection of filters' information objects.
    /// </summary>
    /// 
    /// <remarks>The class allows to enumerate DirectShow filters of specified category,
    /// like video/audio/other devices present in the system.</remarks>
    /// 
    public class FilterInfoCollection : CollectionBase
    {
        /// <summary>
        /// Collect DirectShow filters of the specified category.
        /// </summary>
        /// 
        /// <param name="category">Category of filters to collect.</param>
        /// 
        /// <remarks>The constructor collects all filters in the specified category and fills
        /// internal collection.</remarks>
        /// 
        public FilterInfoCollection(Guid category)
        {
            // Any failure while enumerating is swallowed, so the collection may be empty or hold
            // only the filters found before the failure.
            CollectFilters(category);
        }

        /// <summary>
        /// Gets an item of the collection.
        /// </summary>
        public FilterInfo this[int index]
        {
            get { return (FilterInfo) InnerList[index]; }
        }

        /// <summary>
        /// Collect DirectShow filters for the specified category.
        /// </summary>
        /// 
        /// <param name="category">Filter category to collect.</param>
        /// 
        private void CollectFilters(Guid category)
        {
            object comObj = null;
            ICreateDevEnum enumDev = null;
            IEnumMoniker enumMon = null;
            IMoniker[] devMon = new IMoniker[1];
            
            try
            {
                int hr;

                // get system device enumerator
                Type srvType = Type.GetTypeFromCLSID(Clsid.SystemDeviceEnum);
                if (srvType == null)
                    throw new ApplicationException("Failed creating device enumerator");

                // create device enumerator
                comObj = Activator.CreateInstance( srvType );
                enumDev = (ICreateDevEnum) comObj;

                // get an enumerator for the category
                hr = enumDev.CreateClassEnumerator(ref category, out enumMon, 0);
                // A nonzero result ends collection with nothing added. This includes the success
                // code DirectShow returns for a category with no devices.
                if (hr != 0)
                    throw new ApplicationException("No devices of the category");

                // collect all detected devices
                IntPtr fetched = IntPtr.Zero;

                while (true)
                {
                    // get next device
                    hr = enumMon.Next(1, devMon, fetched);

                    // break if no more monikers available
                    if ((hr != 0) || (devMon[0] == null))
                        break;

                    FilterInfo filterInfo = new FilterInfo(devMon[0]);
                    InnerList.Add(filterInfo);

                    // Each moniker is released as soon as its FilterInfo is built. Clearing the
                    // slot keeps the finally block from releasing it a second time.
                    Marshal.ReleaseComObject(devMon[0]);
                    devMon[0] = null;
                }

                // Sorting uses the items' IComparable implementation. If it throws, the catch
                // below swallows the exception and the list stays unsorted.
                InnerList.Sort();
            }
            catch
            {
            }
            finally
            {
                // enumDev is the same runtime wrapper as comObj, so releasing comObj covers both.
                enumDev = null;

                // release COM objects
                if (comObj != null)
                {
                    Marshal.ReleaseComObject(comObj);
                    comObj = null;
                }
                if (enumMon != null)
                {
                    Marshal.ReleaseComObject(enumMon);
                    enumMon = null;
                }
                // The slot is still set only if an exception came between Next and the release
                // inside the loop.
                if (devMon[0] != null)
                {
                    Marshal.ReleaseComObject(devMon[0]);
                    devMon[0] = null;
                }
            }
        }
    }
}
