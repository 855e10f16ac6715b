/*
 * Carries transport event data, an event type, an identifier and a print queue, to handlers of the
 * TransportEvent delegate; ManualPrintResult lists the outcomes of a manual print request.
 */
using System;
using ActivePrintSystem.ActivePrintCore;
using System.Text;

namespace ActivePrintSystem.Transports
{
	internal enum ManualPrintResult {NotSupported, NoPrintJobs, NotAvailable, PrintJobEventFired};

	internal class TransportEventArgs : EventArgs
	{
		private StringBuilder _type;
		private StringBuilder _identifier;
		private PrintQueueClass _queue;

		public TransportEventArgs (string type, string identifier, PrintQueueClass queue)
		{
			// Both strings are held in StringBuilders, so a null type or identifier reads back as
			// an empty string.
			_type = new StringBuilder(type);
			_identifier = new StringBuilder(identifier);
			_queue = queue;
		}

		public string EventType{get{return _type.ToString();}}
		public string Identifier{get{return _identifier.ToString();}}
		public PrintQueueClass PrintQueueClass{get{return _queue;}}
	}

	internal delegate void TransportEvent(object o, TransportEventArgs e);
}
