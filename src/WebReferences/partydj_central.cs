/*
 * Wraps the central web service in SOAP calls. Each public method packs its arguments into an
 * object array in the order the operation declares them. It sends that array with Invoke and casts
 * the returned array back to typed values. The user's UID is the key of every per-user call.
 * addCurrentMedia4 can also run without blocking, either through the Begin/End pair or through
 * addCurrentMedia4Async, which reports back through the addCurrentMedia4Completed event.
 * currentmedia is the record type that getCurrentMedias returns, one per user.
 */
namespace partydj.partydj_central
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client proxy of the central web service (document/literal SOAP). The service keeps who is
    /// on, what each one plays, the browse and radio ports, and the chat messages waiting for each
    /// user. Its address is the setting partydj_partydj_central_partydj_central.
    /// </summary>
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "partydj_centralSoap", Namespace = "http://tempuri.org/")]
    public partial class partydj_central : SoapHttpClientProtocol
    {
        /// <summary>
        /// Created on the first addCurrentMedia4Async call and reused by later ones; InvokeAsync
        /// hands it the finished call so it reaches OnaddCurrentMedia4OperationCompleted.
        /// </summary>
        private SendOrPostCallback addCurrentMedia4OperationCompleted;

        public partydj_central()
        {
            // The address is read from the application settings when the proxy is built; changing
            // Url afterwards redirects only this instance.
            this.Url = global::partydj.Properties.Settings.Default.partydj_partydj_central_partydj_central;
        }

        /// <summary>
        /// Raised when a call started by addCurrentMedia4Async has ended.
        /// </summary>
        public event addCurrentMedia4CompletedEventHandler addCurrentMedia4Completed;

        /// <summary>
        /// Announces the user: what is playing (or a status such as "Relaxing..."), nickname,
        /// location, registered user name and the port the shared playlist is served on.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/addCurrentMedia3", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addCurrentMedia3(string strUID, string strMedia, string strNickname, string strLocation, string strUsername, string strBrowsePort)
        {
            // Blocks until the service answers; a SOAP fault or network failure comes out of
            // Invoke as an exception, so a caller on the UI thread waits for the whole round trip.
            this.Invoke("addCurrentMedia3", new object[] { strUID, strMedia, strNickname, strLocation, strUsername, strBrowsePort });
        }

        /// <summary>
        /// Same as addCurrentMedia3, plus the radio station port and whether the user broadcasts.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/addCurrentMedia4", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void addCurrentMedia4(string strUID, string strMedia, string strNickname, string strLocation, string strUsername, string strBrowsePort, string strRadioStationPort, bool bIsBroadcasting)
        {
            // The array order must match the operation's parameter order, because the wrapped
            // request is built from it by position.
            this.Invoke("addCurrentMedia4", new object[] { strUID, strMedia, strNickname, strLocation, strUsername, strBrowsePort, strRadioStationPort, bIsBroadcasting });
        }

        public IAsyncResult BeginaddCurrentMedia4(string strUID, string strMedia, string strNickname, string strLocation, string strUsername, string strBrowsePort, string strRadioStationPort, bool bIsBroadcasting, AsyncCallback callback, object asyncState)
        {
            // Returns at once; the caller must pass the returned IAsyncResult to
            // EndaddCurrentMedia4 to finish the call and see any error.
            return this.BeginInvoke("addCurrentMedia4", new object[] { strUID, strMedia, strNickname, strLocation, strUsername, strBrowsePort, strRadioStationPort, bIsBroadcasting }, callback, asyncState);
        }

        public void EndaddCurrentMedia4(IAsyncResult asyncResult)
        {
            // Waits if the call is still running and rethrows any failure the call had.
            this.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Starts addCurrentMedia4 without waiting for it; addCurrentMedia4Completed tells the end.
        /// </summary>
        public void addCurrentMedia4Async(string strUID, string strMedia, string strNickname, string strLocation, string strUsername, string strBrowsePort, string strRadioStationPort, bool bIsBroadcasting)
        {
            // Passes no user state, so the completed event reports null in UserState.
            this.addCurrentMedia4Async(strUID, strMedia, strNickname, strLocation, strUsername, strBrowsePort, strRadioStationPort, bIsBroadcasting, null);
        }

        public void addCurrentMedia4Async(string strUID, string strMedia, string strNickname, string strLocation, string strUsername, string strBrowsePort, string strRadioStationPort, bool bIsBroadcasting, object userState)
        {
            // Each call carries its own userState, which comes back in the completed event's
            // UserState and lets a caller tell overlapping calls apart.
            if (this.addCurrentMedia4OperationCompleted == null)
            {
                this.addCurrentMedia4OperationCompleted = new SendOrPostCallback(this.OnaddCurrentMedia4OperationCompleted);
            }
            this.InvokeAsync("addCurrentMedia4", new object[] { strUID, strMedia, strNickname, strLocation, strUsername, strBrowsePort, strRadioStationPort, bIsBroadcasting }, this.addCurrentMedia4OperationCompleted, userState);
        }

        private void OnaddCurrentMedia4OperationCompleted(object arg)
        {
            // If no handler is attached, the outcome is dropped, error included.
            if (this.addCurrentMedia4Completed != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                // The operation returns nothing, so only Error, Cancelled and UserState are passed
                // on. The callback runs in the synchronization context captured when
                // addCurrentMedia4Async was called, so a call started on the UI thread raises the
                // event there.
                this.addCurrentMedia4Completed(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The user leaves: removes its entry.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/clearCurrentMedia", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void clearCurrentMedia(string strUID)
        {
            // Only the UID is sent.
            this.Invoke("clearCurrentMedia", new object[] { strUID });
        }

        /// <summary>
        /// Everyone who is on and what each one plays.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/getCurrentMedias", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public currentmedia[] getCurrentMedias()
        {
            object[] results = this.Invoke("getCurrentMedias", new object[0]);
            // The request has no parameters, and the list is the first and only element of the
            // reply.
            return (currentmedia[])results[0];
        }

        /// <summary>
        /// Takes the oldest message waiting for strUID ("" when none) and gives its sender.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/getChatMessage", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getChatMessage(string strUID, ref string strFromUID, ref string strFromNickname, ref string strFromLocation)
        {
            // The ref values are sent in the request as well as read back. results[0] is the
            // message, and results[1] to results[3] are the sender's UID, nickname and location,
            // in the order of the parameters.
            object[] results = this.Invoke("getChatMessage", new object[] { strUID, strFromUID, strFromNickname, strFromLocation });
            strFromUID = (string)results[1];
            strFromNickname = (string)results[2];
            strFromLocation = (string)results[3];
            return (string)results[0];
        }

        /// <summary>
        /// Leaves a chat message for strToUID, from the sender given.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/sendChatMessage", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void sendChatMessage(string strFromUID, string strFromNickname, string strFromLocation, string strToUID, string strMessage)
        {
            this.Invoke("sendChatMessage", new object[] { strFromUID, strFromNickname, strFromLocation, strToUID, strMessage });
        }

        /// <summary>
        /// The version of the latest release.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/getCurrentVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getCurrentVersion()
        {
            object[] results = this.Invoke("getCurrentVersion", new object[0]);
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/setIsBroadcasting", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setIsBroadcasting(string strUID, bool bIsBroadcasting)
        {
            // Sends only the UID and the flag, unlike addCurrentMedia4, which sends the whole
            // record.
            this.Invoke("setIsBroadcasting", new object[] { strUID, bIsBroadcasting });
        }

        [SoapDocumentMethod("http://tempuri.org/setRadioStationPort", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void setRadioStationPort(string strUID, string strRadioStationPort)
        {
            // Sends only the UID and the port, kept as text like every port this proxy passes.
            this.Invoke("setRadioStationPort", new object[] { strUID, strRadioStationPort });
        }

        /// <summary>
        /// The address the user reached the service from.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/getIPForUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getIPForUser(string strUID)
        {
            // The reply is passed on as the service gives it; nothing is parsed here.
            object[] results = this.Invoke("getIPForUser", new object[] { strUID });
            return (string)results[0];
        }

        /// <summary>
        /// The port the user serves its shared playlist on ("" when it gave none).
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/getBrowsePort", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getBrowsePort(string strUID)
        {
            object[] results = this.Invoke("getBrowsePort", new object[] { strUID });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/getNickname", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getNickname(string strUID)
        {
            // Looks up one value for strUID; the reply's first element is cast straight to string.
            object[] results = this.Invoke("getNickname", new object[] { strUID });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/getLocation", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getLocation(string strUID)
        {
            object[] results = this.Invoke("getLocation", new object[] { strUID });
            return (string)results[0];
        }
    }

    /// <summary>
    /// One user who is on, as getCurrentMedias lists it.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class currentmedia
    {
        /// <summary>
        /// XmlSerializer maps the reply's elements onto these public fields by name, so the names
        /// must match what the service sends.
        /// </summary>
        public string UID;
        public string Media;
        public string Nickname;
        public string Location;
        public string BrowsePort;
        /// <summary>
        /// Ports stay as text here, as in addCurrentMedia4 and setRadioStationPort.
        /// </summary>
        public string RadioStationPort;
        public bool IsBroadcasting;
    }

    /// <summary>
    /// Signature of addCurrentMedia4Completed handlers; sender is the proxy that made the call.
    /// </summary>
    public delegate void addCurrentMedia4CompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
