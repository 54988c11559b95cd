// Stand-in for the Flash player ActiveX control (a renderer): a blank Control with the members the
// program uses. It plays no movie; RaiseFlashCall plays the movie's part of calling the host.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public delegate void _IShockwaveFlashEvents_FlashCallEventHandler(object sender, _IShockwaveFlashEvents_FlashCallEvent e);

    public class _IShockwaveFlashEvents_FlashCallEvent
    {
        public string request;

        public _IShockwaveFlashEvents_FlashCallEvent(string request)
        {
            this.request = request;
        }
    }

    public class AxShockwaveFlash : Control, ISupportInitialize
    {
        /// <summary>
        /// The installed player's version, major version in the high word: 10.3 unless a test sets
        /// another.
        /// </summary>
        public static int VersioneInstallata = 0x000A0003;

        public AxHost.State OcxState { get; set; }
        public bool EmbedMovie { get; set; }
        public string Movie { get; set; }

        /// <summary>
        /// The last value SetReturnValue handed back to the movie.
        /// </summary>
        public string ReturnValue { get; private set; }

        public event _IShockwaveFlashEvents_FlashCallEventHandler FlashCall;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public int FlashVersion()
        {
            return VersioneInstallata;
        }

        public void SetReturnValue(string valore)
        {
            ReturnValue = valore;
        }

        /// <summary>
        /// Raises FlashCall as the movie does with ExternalInterface.call.
        /// </summary>
        public void RaiseFlashCall(string request)
        {
            _IShockwaveFlashEvents_FlashCallEventHandler handler = FlashCall;
            if (handler != null)
                handler(this, new _IShockwaveFlashEvents_FlashCallEvent(request));
        }
    }
}
