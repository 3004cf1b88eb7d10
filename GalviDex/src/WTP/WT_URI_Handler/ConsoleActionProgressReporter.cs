/*
 * Console version of the action progress reporter: each reported action, success or failure is
 * printed as one line on standard output, and failures add the message chain of the exception.
 * Init raises Ready at once, so Ready handlers must be attached before Init is called.
 */
using System;

namespace GalviDex.WTP.WT_URI_Handler {
    public sealed class ConsoleActionProgressReporter : IActionProgressReporter {
        public void Init() {
            // Ready fires synchronously here, so any handler runs to completion before Init
            // returns.
            OnReady();
        }

        public void TearDown() {
            // No-Op
        }

        #region Methods of the IActionProgressReporter interface

        public void ReportAction(string msg) {
            Console.WriteLine(msg);
        }

        public void ReportActionSuccess(string msg) {
            Console.WriteLine(msg);
        }

        public void ReportActionFail(string msg, Exception e) {
            // The exception's messages are appended after a colon, so one failure stays on one
            // console line.
            Console.WriteLine(msg + ": " + Base.WTDebug.MessagesChainAsString(e));
        }

        #endregion

        #region Ready

        public event EventHandler Ready;

        private void OnReady() {
            Ready?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
