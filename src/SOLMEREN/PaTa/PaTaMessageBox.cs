/*
 * Drives the one message box that lives in the scene. Show finds it by name, moves it to the
 * origin to display it, and writes the title, content, button texts and callbacks. init then wires
 * the buttons so that a click first runs OnCancel and then the stored callback. OnCancel clears
 * every handler and stored delegate and hides the panel by moving it 10000 units away. One Show
 * overload lays out two buttons; the other centres a single confirm button.
 */
using UnityEngine;

namespace SOLMEREN.PaTa
{
    public class PaTaMessageBox : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnBack;
        public GameObject BtnConfirm;
        public GameObject labelTitle;
        public GameObject labelContent;

        /// <summary>
        /// The callbacks kept between Show and init. OnCancel clears them, so they last only until
        /// the next button click.
        /// </summary>
        private UIEventListener.VoidDelegate delegateOnBack = null;
        private UIEventListener.VoidDelegate delegateOnConfirm = null;

        void init()
        {
            // Assigning with = drops handlers left over from an earlier Show. OnCancel goes in
            // first, so it runs before the user callback.
            UIEventListener.Get(BtnClose).onClick = OnCancel;
            UIEventListener.Get(BtnBack).onClick = OnCancel;
            UIEventListener.Get(BtnConfirm).onClick = OnCancel;
            // A stored callback is added after OnCancel. When the clicked delegate runs, its
            // invocation list is already fixed, so the callback still runs after OnCancel has
            // cleared the fields. A null callback leaves only OnCancel.
            UIEventListener.Get(BtnClose).onClick += this.delegateOnBack;
            UIEventListener.Get(BtnBack).onClick += this.delegateOnBack;
            UIEventListener.Get(BtnConfirm).onClick += this.delegateOnConfirm;
        }

        void OnCancel(GameObject button)
        {
            UIEventListener.Get(BtnClose).onClick = null;
            UIEventListener.Get(BtnBack).onClick = null;
            UIEventListener.Get(BtnConfirm).onClick = null;
            this.delegateOnBack = null;
            this.delegateOnConfirm = null;
            // The panel is hidden by moving it, not by deactivating it. GameObject.Find in Show
            // only finds active objects.
            this.transform.localPosition = Vector3.one * 10000;
        }

        private void SetTitle(string title)
        {
            GalveDor.TextAddFunc.SetText(this.labelTitle.GetComponent<UILabel>(), title);
        }


        private void SetContent(string content)
        {
            GalveDor.TextAddFunc.SetText(this.labelContent.GetComponent<UILabel>(), content);
        }


        public void SetBackText(string text)
        {
            GalveDor.TextAddFunc.SetText(this.BtnBack.transform.Find("Label").GetComponent<UILabel>(), text);
        }


        public void SetConfirmText(string text)
        {
            GalveDor.TextAddFunc.SetText(this.BtnConfirm.transform.Find("Label").GetComponent<UILabel>(), text);
        }


        /// <summary>
        /// This writes the same field as SetBackDelegate, so Close and Back share one callback.
        /// </summary>
        public void SetCloseDelegate(UIEventListener.VoidDelegate onClose)
        {
            this.delegateOnBack = onClose;
        }

        public void SetBackDelegate(UIEventListener.VoidDelegate onBack)
        {
            this.delegateOnBack = onBack;
        }

        public void SetConfirmDelegate(UIEventListener.VoidDelegate onConfirm)
        {
            this.delegateOnConfirm = onConfirm;
        }

        /// <summary>
        /// Null button texts leave the labels as they were. A null callback keeps whatever is
        /// stored, which is a leftover only if Show ran twice without a click in between.
        /// </summary>
        public static void Show(string title, string content, string btnStrCancel = "取消", UIEventListener.VoidDelegate onBack = null, string btnStrConfirm = "确定", UIEventListener.VoidDelegate onConfirm=null)
        {
            GameObject go = GameObject.Find("PaTaMessageBox");
            go.transform.localPosition = Vector3.zero;
            PaTaMessageBox panel = go.GetComponent<PaTaMessageBox>();
            panel.SetTitle(title);
            panel.SetContent(content);

            if (btnStrCancel != null) { panel.SetBackText(btnStrCancel); }
            if (btnStrConfirm != null) { panel.SetConfirmText(btnStrConfirm); }
            if (onBack != null) { panel.SetBackDelegate(onBack); }
            if (onConfirm != null) { panel.SetConfirmDelegate(onConfirm); }

            // This is the two-button layout: Back at x = -160 and Confirm at x = 160. It resets
            // the positions that the one-button overload may have changed.
            panel.BtnBack.transform.localPosition = new Vector3(-160, -160);
            panel.BtnConfirm.transform.localPosition = new Vector3(160, -160);
            
            panel.BtnBack.SetActive(true);
            panel.BtnConfirm.SetActive(true);

            panel.init();
        }
        /// <summary>
        /// This is the single-button form. Back is hidden and Confirm is centred. Close then runs
        /// OnCancel plus any back callback still stored.
        /// </summary>
        public static void Show(string title, string content, string btnStrConfirm, UIEventListener.VoidDelegate onConfirm)
        {
            GameObject go = GameObject.Find("PaTaMessageBox");
            go.transform.localPosition = Vector3.zero;
            PaTaMessageBox panel = go.GetComponent<PaTaMessageBox>();

            panel.BtnConfirm.transform.localPosition = new Vector3(0, -160);
            
            panel.BtnBack.SetActive(false);
            panel.BtnConfirm.SetActive(true);

            panel.SetTitle(title);
            panel.SetContent(content);

            if (btnStrConfirm != null) { panel.SetConfirmText(btnStrConfirm); }
            
            if (onConfirm != null) { panel.SetConfirmDelegate(onConfirm); }

            panel.init();
        }
    }
}
