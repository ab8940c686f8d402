namespace MaskFit02
{
    // PLACEHOLDER: issue 5 writes the real class.
    public class TP_LinkClass
    {
        public class TP_Link
        {
            public void SendToSmartPlugOrSwitch(string ip, int state)
            {
            }
        }
    }
}
