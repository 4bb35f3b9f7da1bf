/*
 * Shows a description popup (detailObj) for an icon on hover or click, and hides it when the left
 * button is released outside the icon's 120 by 120 box. SetDesc must run before the popup is
 * shown, because it caches the popup's panel, label and background sprite. The static forbidHide
 * flag is shared by all instances. It is set on hover or click and cleared two frames later, so
 * the release of the same click does not close the popup it just opened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class ItemHover : MonoBehaviour
    {
        public Transform DescParent;
        public GameObject detailObj;
        public UILabel DescUILabel;
        UISprite LabelBg;
        UIPanel descUIPanel;
        private bool showing = false;
        float width = 120;
        float height = 120;
        string str = string.Empty;
        private static bool forbidHide;
        public void SetDesc(string s)
        {
            str = s;
            // Texts over 12 characters are split into two lines at the middle, so a 15-character
            // text gets a line break at index 7.
            if (str.Length > 12)
            {
                str = str.Insert(str.Length / 2, System.Environment.NewLine);
            }
            descUIPanel = detailObj.GetComponent<UIPanel>();
            DescUILabel = detailObj.transform.GetComponentInChildren<UILabel>();
            LabelBg = detailObj.transform.GetComponentInChildren<UISprite>();
        }
        void OnHover(bool isOver)
        {
            showing = isOver;
            if (isOver)
            {
                forbidHide = true;
                StartCoroutine(ResetForbidHideState());
            }
            showDescription(isOver);
        }
        void OnClickIcon(GameObject go)
        {
            showing = true;
            forbidHide = true;
            StartCoroutine(ResetForbidHideState());
            showDescription(showing);
        }

        System.Collections.IEnumerator ResetForbidHideState()
        {
            yield return null;
            yield return null;
            forbidHide = false;
        }

        void Start()
        {
            UIEventListener.Get(gameObject).onClick += OnClickIcon;
        }

        void showDescription(bool isShow)
        {
            if (!isShow)
            {
                detailObj.SetActive(false);
                return;
            }
            DescUILabel.pivot = UIWidget.Pivot.Right;

            TextAddFunc.SetText(DescUILabel, str);

            // The length includes any inserted line break. Under 3 characters the background is
            // drawn Simple; otherwise it is drawn Sliced.
            if (str.Length < 3)
            {
                LabelBg.type = UIBasicSprite.Type.Simple;
            }
            else
            {
                LabelBg.type = UIBasicSprite.Type.Sliced;
            }

            // The popup appears only for non-empty text. It is brought to the current top depth,
            // its background is padded 70 by 76 around the label, and it is moved onto the icon,
            // except for objects named Jiangpin(Clone).
            if (TextAddFunc.GetText(DescUILabel) != string.Empty)
            {
                detailObj.SetActive(isShow);
                descUIPanel.depth = UIManager.GetInstance.getCurrMaxDepth();
                descUIPanel.sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
                LabelBg.width = DescUILabel.width + 70;
                LabelBg.height = DescUILabel.height + 76;
                DescUILabel.pivot = UIWidget.Pivot.Left;
                if (!name.Equals("Jiangpin(Clone)"))
                {
                    detailObj.transform.position = transform.position;
                }
            }
        }
        void Update()
        {
            if (showing && Input.GetKeyUp(KeyCode.Mouse0))
            {
                if (IsInIconRange() == false && forbidHide == false)
                {
                    showing = false;
                    showDescription(showing);
                }
            }
        }

        Vector3 MousePosition2Local()
        {
            Vector3 vec = Input.mousePosition;
            Vector3 wordPos = Camera.main.ScreenToWorldPoint(vec);

            // Converts the cursor into the parent's local space so it can be compared directly
            // with transform.localPosition.
            Vector3 localPos = transform.parent.transform.InverseTransformPoint(wordPos);
            return localPos;

        }

        bool IsInIconRange()
        {
            bool flag = false;

            Vector3 localPos = MousePosition2Local();

            // The bounds are strict: an icon at (0, 0) contains (59, 0) but not (60, 0).
            if (localPos.x > transform.localPosition.x - width / 2)
            {
                if (localPos.x < transform.localPosition.x + width / 2)
                {
                    if (localPos.y > transform.localPosition.y - height / 2)
                    {
                        if (localPos.y < transform.localPosition.y + height / 2)
                        {
                            flag = true;
                        }

                    }
                }
            }
            return flag;
        }
    }
}
