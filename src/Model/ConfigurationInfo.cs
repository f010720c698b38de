/*
 * Plain holder for an IP address and a port, both kept as strings through simple get/set
 * properties without validation.
 */
using System.Windows.Forms;

namespace Model
{
    public class ConfigurationInfo
    {
        private string ip;
        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }
        private string port;
        public string Port
        {
            get { return port; }
            set { port = value; }
        }
    }
}
