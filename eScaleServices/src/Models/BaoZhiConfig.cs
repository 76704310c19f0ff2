/*
 * Holds a ScenarioKey and Secret pair as two strings.
 */
namespace eScaleServices.Models
{
    public class BaoZhiConfig
    {
        public string ScenarioKey { get; set; }
        public string Secret { get; set; }
    }
}
