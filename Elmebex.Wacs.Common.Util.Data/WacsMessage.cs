/*
 * Holds a typed message whose text can contain placeholder keys; each read of Message replaces
 * every occurrence of each registered key in the trimmed raw text with its value. Pieces are
 * added, removed or read by key at any time.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Elmebex.Wacs.Common.Util.Data
{
	public class WacsMessage
	{
		public enum MessageType 
		{
			Information,
			Warning,
			Error,
			Question,
			None
		}

		protected readonly MessageType _messageType;
		protected readonly string _rawMessage;

		protected readonly Dictionary<string, string> _messagePieces = new Dictionary<string, string>();

		public MessageType Type { get { return _messageType; } }
		public virtual string Message
		{
			get
			{
				if (_messagePieces.Count > 0)
				{
					StringBuilder msg = new StringBuilder(_rawMessage);
					foreach (string key in _messagePieces.Keys)
					{
						// Keys are applied one after another, so a value containing another key
						// may be replaced again. Example: raw "Hi {n}" with piece {n}→"Bob" gives
						// "Hi Bob".
						msg = msg.Replace(key, _messagePieces[key]);
					}
					return msg.ToString();
				}
				return _rawMessage;
			}
		}

		public string RawMessage { get { return _rawMessage; } }

		public string[] MessagePieceKeys
		{
			get
			{
				string[] keys = new string[_messagePieces.Keys.Count];
				_messagePieces.Keys.CopyTo(keys, 0);
				return keys;
			}
		}

		protected WacsMessage()
		{ }

		public WacsMessage(string message)
			: this(MessageType.Information, message)
		{ }

		public WacsMessage(MessageType messageType, string message)
		{
			_messageType = messageType;
			// Null becomes empty, so RawMessage is never null.
			_rawMessage = (message == null) ? string.Empty : message.TrimEnd();
		}

		public override string ToString()
		{
			return this.Message;
		}

		public bool AddMessagePiece(string key, string value)
		{
			try
			{
				// An existing key is overwritten; a null key throws and yields false.
				_messagePieces[key] = value;
				return true;
			}
			catch
			{ return false; }
		}

		public bool RemoveMessagePiece(string key)
		{
			return _messagePieces.Remove(key);
		}

		public string GetMessagePiece(string key)
		{
			string value;
			// Returns null when the key is absent.
			_messagePieces.TryGetValue(key, out value);
			return value;
		}
	}
}
