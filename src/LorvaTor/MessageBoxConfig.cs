/*
 * Holds the options for one message box and lets callers set them in a chain, each setter
 * assigning one field and returning the same object. MessageBox reads the flags when it opens. It
 * uses the two button sets to choose which buttons show and which close the box, and attaches the
 * button and lifecycle callbacks. The object itself is kept as the current config, so later
 * changes such as ToggleBgModal affect that box.
 */
using UnityEngine;
using UnityEngine.Events;

namespace LorvaTor
{
    public class MessageBoxConfig
    {
        #region

        /// <summary>
        /// Defaults: modal background on, animated in and out, scale 1, local position at the
        /// origin.
        /// </summary>
        public bool IsBgModalActive = true;
        public bool IsAnimateIn = true;
        public bool IsAnimateOut = true;
        public float Size = 1;
        /// <summary>
        /// Vector3.zero converts implicitly to a Vector2 zero.
        /// </summary>
        public Vector2 LocalPosition = Vector3.zero;
        /// <summary>
        /// Bit flags combined with |; a button shows when its bit is set here.
        /// </summary>
        public eMessageBoxButtons ActiveButtons;
        /// <summary>
        /// Bit flags; a button whose bit is set here also closes the box and clears its listeners
        /// when pressed.
        /// </summary>
        public eMessageBoxButtons ClosingButtons;

        /// <summary>
        /// Added as click listeners; for a closing button each runs before the close.
        /// </summary>
        public UnityAction OkButtonCallBack;
        public UnityAction YesButtonCallBack;
        public UnityAction NoButtonCallBack;
        public UnityAction NextButtonCallBack;

        /// <summary>
        /// Run at the start and end of opening and closing; MessageBox invokes them through
        /// InvokeSafe.
        /// </summary>
        public UnityAction OnOpenStartCallback;
        public UnityAction OnOpenEndCallback;
        public UnityAction OnCloseStartCallback;
        public UnityAction OnCloseEndCallback;
        
        #endregion

        /// <summary>
        /// Defaults match MessageBox.Builder: only Ok shown, all four buttons closing.
        /// </summary>
        public MessageBoxConfig(eMessageBoxButtons i_ActiveButtons = eMessageBoxButtons.Ok, eMessageBoxButtons i_ClosingButtons = eMessageBoxButtons.Ok | eMessageBoxButtons.Yes | eMessageBoxButtons.No | eMessageBoxButtons.Next)
        {
            ActiveButtons = i_ActiveButtons;
            ClosingButtons = i_ClosingButtons;
        }
        
        #region Setters

        public MessageBoxConfig SetSize(float i_Size)
        {
            Size = i_Size;
            return this;
        }

        public MessageBoxConfig SetLocalPosition(float i_X, float i_Y)
        {
            LocalPosition = new Vector2(i_X, i_Y);
            return this;
        }

        public MessageBoxConfig SetIsAnimateIn(bool i_IsActive)
        {
            IsAnimateIn = i_IsActive;
            return this;
        }

        public MessageBoxConfig SetIsAnimateOut(bool i_IsActive)
        {
            IsAnimateOut = i_IsActive;
            return this;
        }
  
        /// <summary>
        /// Flips through SetBgModalActive, so both paths set the same field.
        /// </summary>
        public MessageBoxConfig ToggleBgModal()
        {
            SetBgModalActive(!IsBgModalActive);
            return this;
        }

        public MessageBoxConfig SetBgModalActive(bool i_IsActive)
        {
            IsBgModalActive = i_IsActive;
            return this;
        }

        public MessageBoxConfig SetActiveButtons(eMessageBoxButtons i_ActiveButtons)
        {
            ActiveButtons = i_ActiveButtons;
            return this;
        }

        public MessageBoxConfig SetClosingButtons(eMessageBoxButtons i_ClosingButtons)
        {
            ClosingButtons = i_ClosingButtons;
            return this;
        }

        public MessageBoxConfig SetOkButtonCallBack(UnityAction i_OkButtonCallBack)
        {
            OkButtonCallBack = i_OkButtonCallBack;
            return this;
        }

        public MessageBoxConfig SetYesButtonCallBack(UnityAction i_YesButtonCallBack)
        {
            YesButtonCallBack = i_YesButtonCallBack;
            return this;
        }

        public MessageBoxConfig SetNoButtonCallBack(UnityAction i_NoButtonCallBack)
        {
            NoButtonCallBack = i_NoButtonCallBack;
            return this;
        }

        public MessageBoxConfig SetNextButtonCallBack(UnityAction i_NextButtonCallBack)
        {
            NextButtonCallBack = i_NextButtonCallBack;
            return this;
        }

        public MessageBoxConfig SetOnOpenStartCallback(UnityAction i_OnOpenedCallback)
        {
            OnOpenStartCallback = i_OnOpenedCallback;
            return this;
        }

        public MessageBoxConfig SetOnOpenEndCallback(UnityAction i_OnOpenedCallback)
        {
            OnOpenEndCallback = i_OnOpenedCallback;
            return this;
        }

        public MessageBoxConfig SetOnCloseStartCallback(UnityAction i_OnClosedCallback)
        {
            OnCloseStartCallback = i_OnClosedCallback;
            return this;
        }

        public MessageBoxConfig SetOnCloseEndCallback(UnityAction i_OnClosedCallback)
        {
            OnCloseEndCallback = i_OnClosedCallback;
            return this;
        }

        #endregion
    }
}
