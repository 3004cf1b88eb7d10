/*
 * Reports each action's start, success or failure with its exception, between set-up and
 * tear-down.
 */
using System;

namespace GalviDex.WTP.WT_URI_Handler {
    public interface IActionProgressReporter {
        void Init();
        void TearDown();
        void ReportAction(string msg);
        void ReportActionSuccess(string msg);
        void ReportActionFail(string msg, Exception e);
        event EventHandler Ready;
    }
}
