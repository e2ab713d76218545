/*
 * Mirrors the session id, the mcHijacker value and the dataCollected flag from MCSettings. The
 * constructor and LoadInfo copy them in; SaveInfo copies them back and writes the license file
 * through MCSettings.SaveXML. The StringBuilder capacities are starting sizes, not limits, since
 * Append grows past them.
 */
using System;
using System.Linq;
using System.Text;


namespace Mitavan.Lib.Credentials
{
    public class MCSessionInfo
    {
        public StringBuilder sessionIdBuffer;
        public Int32 sessionIdBufferSize;
        
        public StringBuilder hijackerBuffer;
        public Int32 hijackerBufferSize;

        public Boolean dataCollected;

        public StringBuilder errorMessage = new StringBuilder(512);
        public StringBuilder errorURL = new StringBuilder(512);

        public String DataSecurityStamp;


        public MCSessionInfo()
        {
            Init();
            LoadInfo();
        }

        private void Init()
        {
            sessionIdBufferSize = 40;
            sessionIdBuffer = new StringBuilder(sessionIdBufferSize);

            hijackerBufferSize = 128;
            hijackerBuffer = new StringBuilder(hijackerBufferSize);

            dataCollected = false;
        }

        public void LoadInfo()
        {
            sessionIdBuffer.Clear();
            sessionIdBuffer.Append(MCSettings.mcSessionId);
            hijackerBuffer.Clear();
            hijackerBuffer.Append(MCSettings.mcHijacker);
            dataCollected = MCSettings.dataCollected;
        }

        /// <summary>
        /// Needs MCSettings.Initialize to have run first, because SetValue and SaveXML use the
        /// loaded document.
        /// </summary>
        public void SaveInfo()
        {
            MCSettings.mcSessionId = sessionIdBuffer.ToString();
            MCSettings.mcHijacker = hijackerBuffer.ToString();
            MCSettings.dataCollected = dataCollected;
            MCSettings.SaveXML();
        }

        /// <summary>
        /// Replaces the buffers with empty ones and resets dataCollected, without touching
        /// MCSettings or the error buffers.
        /// </summary>
        public void Clear()
        {
            Init();
        }
    }
}
