/*
 * Plain data holder with public string fields and no methods, so each field stays null until
 * assigned.
 */
namespace partydj.myclass.filetransfer
{
    public class clientinfo
    {
        public string username;
        public string password;
        public string ipaddress;
        public string sharedfileName;
        public string sharedfilesSize;
        public string sharedfilesPath;
    }
}
