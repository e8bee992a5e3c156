/*
 * Reads company settings through the Adk. Init moves a Prm2 record to its first row and copies its
 * VAT values into VatCodes, which stays null until then. GetCompanyName returns the first field of
 * the first Prm row.
 */
using BELNOLIO.Adk;
using BELNOLIO.Adk.Models;

namespace CalvaFen.Controllers
{
    public class PrmController
    {
        public PrmController()
        {
            VatCodes = null;
        }

        public int[] VatCodes { get; set; }

        public void Init()
        {
            using (var prm2 = new Prm2())
            {
                prm2.AdkNavFirst();
                SetVatCodes(prm2);
            }
        }

        internal string GetCompanyName()
        {
            using (var prm1 = new Prm())
            {
                prm1.AdkNavFirst();
                return prm1.AsString(0);
            }
        }

        /// <summary>
        /// Slot 0 is always 0 and slots 1 to 4 hold Vat1 to Vat4, so the array index equals the VAT
        /// code number.
        /// </summary>
        private void SetVatCodes(Prm2 prm2helper)
        {
            VatCodes = new int[5];
            VatCodes[0] = 0;

            VatCodes[1] = System.Convert.ToInt32(prm2helper.Vat1);
            VatCodes[2] = System.Convert.ToInt32(prm2helper.Vat2);
            VatCodes[3] = System.Convert.ToInt32(prm2helper.Vat3);
            VatCodes[4] = System.Convert.ToInt32(prm2helper.Vat4);
        }
    }
}
