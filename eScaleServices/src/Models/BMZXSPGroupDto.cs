/*
 * Record with a MER_ID, two SPBM codes and a decimal HYJ.
 */
namespace eScaleServices.Models
{
    public class BMZXSPGroupDto
    {
        public string MER_ID { get; set; }
        public string SPBM_Z { get; set; }
        public string SPBM_M { get; set; }
        public decimal HYJ { get; set; }
    }
}
