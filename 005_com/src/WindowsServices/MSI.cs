/*
 * Declares two msi.dll imports used by EnvironmentManager.GetMsiValue: one finds a product code
 * from an upgrade code, and the other reads a named property of that product into a StringBuilder
 * buffer.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace WindowsServices
{
    public static class MSI
    {
        //Import the DLL
        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint MsiEnumRelatedProducts(string strUpgradeCode,
            int reserved, int iIndex, StringBuilder sbProductCode);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern int MsiGetProductInfo(string product, string property,
          [Out] StringBuilder valueBuf, ref int len);
    }
}
