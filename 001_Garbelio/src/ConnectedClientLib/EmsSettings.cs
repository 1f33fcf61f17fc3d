namespace ConnectedClientLib
{
    public class EmsSettings
    {
        /// <summary>
        /// Host (and port) of the licence server; requests go to https://{EmsServerHost}/YPServer.
        /// </summary>
        public string EmsServerHost { get; set; }
    }
}
