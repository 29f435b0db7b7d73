/*
 * Collects instance IDs in a list, one at a time, as part of a partial class.
 */
using System.Collections.Generic;

namespace QuickPDFDLL
{
        internal partial class DLL
        {
                private List<int> shutDownList = null;

                public void RegisterForShutdown(int instanceID)
                {
                        // List.Add keeps duplicates and call order.
                        shutDownList.Add(instanceID);
                }
        }
}
