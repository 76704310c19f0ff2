/*
 * One scale row from dev.txt; Port stays null when its column is empty.
 */
namespace eScaleApi.ProxyApp
{
    public class ScaleDevice
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int? Port { get; set; }

        public string Brand { get; set; }
        public string Model { get; set; }
    }
}
