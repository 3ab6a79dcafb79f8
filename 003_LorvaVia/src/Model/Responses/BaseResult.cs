using System.Collections.Generic;
using LorvaVia.Properties;

namespace LorvaVia.Model.Responses
{
    /// <summary>
    /// Basic result class
    /// </summary>
    public class BaseResult
    {
        /// <summary>
        /// Write-only so the JSON "vysledek" object fills the code and message. The raw server code
        /// is cast with no range check, so unknown numbers give an ErrorCode that has no name, and
        /// this setter skips the message lookup in codeMessage.
        /// </summary>
        public Vysledek vysledek
        {
            set
            {
                _resultCode = (ErrorCode) value.kod;
                _resultMessage = value.text;
            }
        }

        private ErrorCode _resultCode { get; set; }
        private string _resultMessage { get; set; }

        public ErrorCode resultCode
        {
            get { return _resultCode; }
        }

        public string resultMessage
        {
            get { return _resultMessage; }
        }

        /// <summary>
        /// Codes missing from this table keep whatever message was set before.
        /// </summary>
        readonly Dictionary<ErrorCode, string> codeMessage = new Dictionary<ErrorCode, string>
        {
            { ErrorCode.Default, Resources.ErrorTimeout },
            { ErrorCode.Ok, Resources.OK },
            { ErrorCode.TaskCanceled, Resources.TaskCanceled },
            { ErrorCode.General, Resources.Error },
            { ErrorCode.ServerMaintenance, Resources.ErrorWebservice },
            { ErrorCode.ServerUnavailable, Resources.ErrorWebservice },
            { ErrorCode.ServerTimeout, Resources.ErrorTimeout },
            { ErrorCode.NoConnection, Resources.ErrorNoConnection },
            { ErrorCode.WrongHost, Resources.ErrorWebservice },
            { ErrorCode.WrongPort, Resources.ErrorWebservice },
            { ErrorCode.Login, Resources.ErrorLogin },
            { ErrorCode.Authorization, Resources.ErrorRegistrationUnknown},
            { ErrorCode.InsuranceSend, Resources.InsuranceFailSend } };

        /// <summary>
        /// Create new result with default value.
        /// </summary>
        public BaseResult()
        {
            // Order matters: SetResultCode puts the Default message in place, and SetResultMessage
            // then overwrites it with an empty string.
            SetResultCode(ErrorCode.Default);
            SetResultMessage(string.Empty);
        }

        /// <summary>
        /// Create new result with custom values.
        /// </summary>
        /// <param name="code">result code</param>
        /// <param name="text">result message</param>
        public BaseResult(ErrorCode code, string text)
        {
            // The explicit text replaces any message taken from the table.
            SetResultCode(code);
            SetResultMessage(text);
        }

        /// <summary>
        /// Set result code and message for this code.
        /// </summary>
        /// <param name="code">result code</param>
        public void SetResultCode(ErrorCode code)
        {
            _resultCode = code;

            // For a mapped code the message is replaced; for an unmapped code the previous message
            // stays.
            if (codeMessage.ContainsKey(code))
                _resultMessage = codeMessage[code];
        }
        /// <summary>
        /// Set result message for result.
        /// </summary>
        /// <param name="message">result message</param>
        public void SetResultMessage(string message)
        {
            _resultMessage = message;
        }

        /// <summary>
        /// Append message for result.
        /// </summary>
        /// <param name="newMessage">new message</param>
        public void AppendMessage(string newMessage)
        {
            // Concatenation with no separator; a null current message counts as empty.
            _resultMessage += newMessage;
        }
    }
}
