/*
 * Listener for the EMV library whose callbacks do nothing or return fixed values. Reading is
 * always allowed, the PIN is an empty string, the first application (index 0) is selected, and
 * submitting data yields an empty response.
 */
using Com.Brivovo.Emv;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace SelviZa.Utilities
{
    public class MPR100EMVListener : Java.Lang.Object, IEMVListener
    {

        #region IEMVListener

        public void OnConfirmData()
        {
        }

        public bool OnReadData()
        {
            return true;
        }

        public string OnReadPin(int p0, int p1)
        {
            return "";
        }

        public void OnReversalData()
        {
        }

        public int OnSelectApp(IList<string> p0)
        {
            return 0;
        }

        public EMVResponse OnSubmitData()
        {
            return new EMVResponse();
        }

        public void SetJniIdentityHashCode(int value)
        {
        }

        #endregion
    }
}
