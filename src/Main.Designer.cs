namespace partydj
{
    public partial class main : partydj.mycontrol.shadowform
    {
        public static partydj.myclass.options m_Options = new partydj.myclass.options();
        public static partydj.forms.broadcasting m_Broadcasting = new partydj.forms.broadcasting();
        private delegate void showChatDelegate
        (string strMessage, string strFromPartyDJUID,
            string strFromNickname, string strFromLocation);
    }
}
