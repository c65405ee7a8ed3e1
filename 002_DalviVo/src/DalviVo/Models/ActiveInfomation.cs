/*
 * Plain data holder of seven string fields: a public key, OS, IP, info text, type, MAC address and
 * device name.
 */
namespace DalviVo.Models
{
    public class ActiveInfomation
    {
        public  string  public_key { get; set; }
        public  string  os { get; set; }
        public  string  ip_active { get; set; }
        public  string  info { get; set; }
        public  string  type { get; set; }
        public  string  mac_address { get; set; }
        public  string  device_name { get; set; }
    }
}
