/*
 * Holds a message whose raw text contains placeholder keys, each replaced by a stored piece value
 * when the text is read. Pieces marked for localizing hold a form code, not text, and are looked
 * up through the localizer on every read. The text therefore follows the localizer's default
 * language at read time, not at creation. LocalizeEventArgs carries the localizer and the new
 * language to LanguageChanged handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OleDbType    = System.Data.OleDb.OleDbType;
using WacsMessage  = Elmebex.Wacs.Common.Util.Data.WacsMessage;

#region StyleCop 규칙 무시

#pragma warning disable SA1600
#pragma warning disable SA1201
#pragma warning disable SA1309

#endregion

namespace Elmebex.Wacs.Common.Util.Localization
{
    #region class LocalizableStarMessage

    /// <summary>
    /// Localize 되어질 메시지
    /// </summary>
    /// <remarks>
    /// ILocalizer를 통해 가져온 메시지는 Read Only이며,
    /// ILocalizer가 가지는 기본언어에 대한 메시지이다.(애플리케이션의 언어변경에 대응하지 않음)
    /// 언어의 변경에 대응하여 Localize시키려면 LocalizableStarMessage를 생성하여 이를 Localize시키면 된다.
    /// LocalizableStarMessage는 Localizable하므로 다음과 같은 방법으로 Localize 시킬 수 있다.
    /// 1) 다음과 같이 Localizable Object로서 Localize시킴
    ///    LocalizableStarMessage _localizableMessage = localizer.GetLocalizableMessage("code");
    ///    _localizableMessage.Localize(localizer);
    /// 2) Form에 LocalizableStarMessage를 속성으로 붙이고, Form.Localize(ILocalizer localizer) 메서드 구현 시 다음과 같이 사용함
    ///    this._localizableMessage.Localize(localizer);
    /// 
    /// </remarks>
    public sealed class LocalizableStarMessage : WacsMessage
    {
        /// <summary>
        /// Kept so that marked pieces are looked up at read time. The single-code GetLocalizedForm
        /// uses the localizer's current DefaultLanguageType.
        /// </summary>
        private readonly ILocalizer   _localizer;
        private readonly String       _messageCode;
        /// <summary>
        /// Keys whose piece values are form codes to look up rather than literal text; this list
        /// holds no values.
        /// </summary>
        private readonly List<String> _needLocalizePieces = new List<String>();

        /// <summary>
        /// Read and set only through ReasonCode; Message never uses it.
        /// </summary>
        private String                _reasonCode;

        #region LocalizableStarMessage(ILocalizer localizer, String messageCode, MessageType messageType, String message)

        /// <summary>
        /// Internal, so messages come from the localizer's GetLocalizableMessage, which passes the
        /// looked-up type and raw text. Pieces start empty, so Message returns the raw text until
        /// some are added.
        /// </summary>
        internal LocalizableStarMessage(ILocalizer localizer, String messageCode, MessageType messageType, String message, String reasonCode)
            : base(messageType, message)
        {
            _localizer   = localizer;
            _messageCode = messageCode;
            _reasonCode  = reasonCode;
        }

        #endregion

        #region Methods

        #region AddMessagePiece(String key, String value, Boolean needLocalize)

        /// <summary>
        /// Each add marks the key anew: it is listed once with needLocalize true, and a later add
        /// without the flag takes the mark off.
        /// </summary>
        public bool AddMessagePiece(String key, String value, Boolean needLocalize)
        {
            _needLocalizePieces.Remove(key);
            if (needLocalize)
            {
                _needLocalizePieces.Add(key);
            }

            return base.AddMessagePiece(key, value);
        }

        #endregion

        #region RemoveMessagePiece(String key)

        public Boolean RemoveMessagePiece(String key)
        {
            // Starts true so that an unmarked key goes straight to removing its value; the result
            // is then that of the value removal.
            Boolean returnValue = true;

            // A key is listed at most once, so one removal takes its mark off.
            if (_needLocalizePieces.Contains(key))
            {
                returnValue = _needLocalizePieces.Remove(key);
            }

            if (returnValue)
            {
                returnValue = _messagePieces.Remove(key);
            }

            return returnValue;
        }

        #endregion

        #region GetMessagePiece(String key)

        /// <summary>
        /// Declared with new, so a caller holding this object as a WacsMessage gets the base method
        /// and the stored code, not the localized text.
        /// </summary>
        public new String GetMessagePiece(String key)
        {
            if (_needLocalizePieces.Contains(key))
            {
                // The stored value is used as the form code. If the lookup finds no row or fails,
                // GetLocalizedForm returns that code unchanged.
                return _localizer.GetLocalizedForm(base.GetMessagePiece(key));
            }
            else
            {
                return base.GetMessagePiece(key);
            }
        }

        #endregion

        #region GetRawMessagePiece(String key)

        /// <summary>
        /// Returns the stored value as added, without a lookup, even for marked pieces.
        /// </summary>
        public String GetRawMessagePiece(String key)
        {
            return base.GetMessagePiece(key);
        }

        #endregion

        #region GetPieceNeedsLocalize(String key)

        public Boolean GetPieceNeedsLocalize(String key)
        {
            return _needLocalizePieces.Contains(key);
        }

        #endregion

        #endregion

        #region Properties

        #region Message

        public override String Message
        {
            get
            {
                // With no pieces the raw text is returned as is, with no lookups.
                if (_messagePieces.Count > 0)
                {
                    StringBuilder messageBuilder = new StringBuilder(_rawMessage);
                    // Every occurrence of each key is replaced, in the order the keys are
                    // enumerated. A replacement value that contains a later key is replaced again.
                    // Example: raw "Zone %Z% is %S%" with %Z% = "3" unmarked and %S% = "LBL_FULL"
                    // marked gives "Zone 3 is " followed by GetLocalizedForm("LBL_FULL").
                    foreach (String key in _messagePieces.Keys)
                    {
                        messageBuilder = messageBuilder.Replace(key, _needLocalizePieces.Contains(key)
                                                                         ? _localizer.GetLocalizedForm(_messagePieces[key])
                                                                         : _messagePieces[key]);
                    }

                    return messageBuilder.ToString();
                }
                else
                {
                    return _rawMessage;
                }
            }
        }

        #endregion

        #region MessageCode

        public String MessageCode
        {
            get
            {
                return _messageCode;
            }
        }

        #endregion
        #region ReasonCode

        /// <summary>
        /// Settable after creation; changing it does not affect Message.
        /// </summary>
        public String ReasonCode
        {
            get
            {
                return _reasonCode;
            }
            set
            {
                _reasonCode = value;
            }
        }

        #endregion

        #endregion
    }

    #endregion

    #region class LocalizeEventArgs

    /// <summary>
    /// Localize 이벤트 아규먼트
    /// </summary>
    public sealed class LocalizeEventArgs : EventArgs
    {
        private readonly ILocalizer   _localizer;
        private readonly LanguageType _languageType;

        #region LocalizeEventArgs(ILocalizer localizer, LanguageType languageType)

        /// <summary>
        /// OleDbLocalizer raises LanguageChanged with a null sender, so handlers should take the
        /// localizer from Localizer rather than from sender.
        /// </summary>
        public LocalizeEventArgs(ILocalizer localizer, LanguageType languageType)
        {
            _localizer    = localizer;
            _languageType = languageType;
        }

        #endregion

        #region Properties

        #region Localizer

        public ILocalizer Localizer
        {
            get
            {
                return _localizer;
            }
        }

        #endregion

        #region LanguageType

        public LanguageType LanguageType
        {
            get
            {
                return _languageType;
            }
        }

        #endregion

        #endregion
    }

    #endregion
}
