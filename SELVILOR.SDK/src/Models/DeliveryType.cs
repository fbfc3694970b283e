/*
 * Document delivery formats numbered 0 to 4, with DisplayName labels such as "Searchable PDF" for
 * PdfOcr.
 */
using SuperCommon;

namespace SELVILOR.SDK.Models
{
    public enum DeliveryType
    {
        [DisplayName("None")]
        None = 0,
        [DisplayName("Notification Only")]
        CustomerNotification = 1,
        [DisplayName("PDF")]
        Pdf = 2,
        [DisplayName("TIFF")]
        Tiff = 3,
        [DisplayName("Searchable PDF")]
        PdfOcr = 4,
    }
}
