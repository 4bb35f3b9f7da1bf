/*
 * Animates an on/off switch. A click tweens the knob between two local positions while a fill
 * sprite and two labels follow the tween's progress; initSwith jumps straight to a given state
 * with no animation. m_bon holds the displayed state and is flipped at the end of each click, so
 * the click reads the old value to choose the direction.
 */
using UnityEngine;
using System.Collections;

namespace SOLMEREN.Set
{
    public class ControlButtonOnOff : MonoBehaviour
    {
        public GameObject m_button;
        public UISprite m_on;
        public UISprite m_off;

        public GameObject m_Label_on;
        public GameObject m_Label_off;

        public Vector3 m_pos_on;
        public Vector3 m_pos_off;

        public bool m_bon = true;

        /// <summary>
        /// Duration in seconds shared by the fill tween and the knob move, so both finish together.
        /// </summary>
        private float m_movtime = 0.2f;

        // Use this for initialization
        void Start()
        {
            // Listens on this switch's own object, so a click anywhere on it toggles, alongside
            // any other handler added to the same listener.
            UIEventListener.Get(gameObject).onClick += OnBtnPress;
        }

        public void initSwith(bool thisbool)
        {
            m_bon = thisbool;
            m_button.transform.localPosition = m_bon ? m_pos_on : m_pos_off;
            m_on.fillAmount = m_bon ? 1 : 0;
            m_Label_on.SetActive(m_bon);
            m_Label_off.SetActive(!m_bon);
        }

        /// <summary>
        /// iTween calls this each frame with a value from 0 to 1; at exactly 0.5 both labels are
        /// hidden for that frame.
        /// </summary>
        void OnUpdateTween(float val)
        {
            m_on.fillAmount = val;
            m_Label_on.SetActive(val > 0.5);
            m_Label_off.SetActive(val < 0.5);
        }

        void OnBtnPress(GameObject obj)
        {
            Vector3 pos;
            if (!m_bon)
            {
                pos = m_pos_on;
                // Puts the knob at the start end before moving it, so a press during a running
                // move still starts from a fixed point.
                m_button.transform.localPosition = m_pos_off;
                iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", m_movtime, "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
            }
            else
            {
                pos = m_pos_off;
                m_button.transform.localPosition = m_pos_on;
                iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", m_movtime, "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
            }
            Hashtable args = new Hashtable();
            args.Add("easeType", iTween.EaseType.linear);
            args.Add("time", m_movtime);
            args.Add("islocal", true);
            args.Add("x", pos.x);
            args.Add("y", pos.y);
            // z is always 0 here, whatever the stored vectors hold.
            args.Add("z", 0);
            iTween.MoveTo(m_button.gameObject, args);
            // Flipped at once, not when the tween ends, so a second click during the animation
            // reverses the direction.
            m_bon = !m_bon;
        }
    }
}
