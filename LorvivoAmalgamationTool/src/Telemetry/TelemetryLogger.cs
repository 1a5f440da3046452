/*
 * Sends usage events through Application Insights and extracts two identifying values from a
 * merged output file for reporting.
 */
using System.Collections.Generic;
using Microsoft.ApplicationInsights;
using System.Xml;
using System.Text.RegularExpressions;

namespace Lorvivo.AmalgamationTool.Telemetry
{
    public class TelemetryLogger: ITelemetryLogger
    {
        private readonly TelemetryClient _telemetry = new TelemetryClient();

        public void LogTelemetry(string action, Dictionary<string, string> additionalContent = null)
        {
            if (additionalContent == null)
            {
                _telemetry.TrackEvent(action);
            }
            else
            {
                _telemetry.TrackEvent(action, additionalContent);
            }

            // Flushing after every event sends it at once instead of leaving it to the client's
            // batching.
            _telemetry.Flush();
        }

        /// <summary>
        /// Joins with " - " the first RECID element that holds a run of exactly five digits and the
        /// first UKPRN element that holds a run of exactly eight. A value that is not found stays
        /// "Unidentifiable", and any load or parse failure returns both as "Unidentifiable".
        /// </summary>
        public string GetProviderFromMergeFile(string mergeFileName)
        {
            string uKPRN = "Unidentifiable";
            string recId = "Unidentifiable";

            var xml = new XmlDocument();

            try
            {
                xml.Load(mergeFileName);

                XmlNodeList recList = xml.GetElementsByTagName("RECID");
                for (int i = 0; i < recList.Count; ++i)
                {
                    // The lookarounds forbid a digit on either side of the run. So "A12345"
                    // matches and the whole inner XML "A12345" is returned, while "123456" does
                    // not match.
                    Regex rxRECID = new Regex(@"(?<!\d)\d{5}(?!\d)");
                    if (rxRECID.IsMatch(recList[i].InnerXml))
                    {
                        recId = recList[i].InnerXml;
                        break;
                    }
                }

                XmlNodeList uKPRNList = xml.GetElementsByTagName("UKPRN");

                for (int i = 0; i < uKPRNList.Count; ++i)
                {
                    Regex rxUKPRN = new Regex(@"(?<!\d)\d{8}(?!\d)");
                    if (rxUKPRN.IsMatch(uKPRNList[i].InnerXml))
                    {
                        uKPRN = uKPRNList[i].InnerXml;
                        break;
                    }
                }
            }
            catch
            {
            }

            return recId + " - " + uKPRN;
        }
    }
}
