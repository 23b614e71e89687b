using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace SELLEVEXModel
{
	public sealed class SELLEVEXReminderEvent : IMessage<SELLEVEXReminderEvent>, IMessage, IEquatable<SELLEVEXReminderEvent>, IDeepCloneable<SELLEVEXReminderEvent>, IBufferMessage
	{
		private static readonly MessageParser<SELLEVEXReminderEvent> _parser = new MessageParser<SELLEVEXReminderEvent>(() => new SELLEVEXReminderEvent());

		private UnknownFieldSet _unknownFields;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageParser<SELLEVEXReminderEvent> Parser
		{
			get { return _parser; }
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageDescriptor Descriptor
		{
			get { return SELLEVEXDeviceReflection.Descriptor.MessageTypes[20]; }
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		MessageDescriptor IMessage.Descriptor
		{
			get { return Descriptor; }
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public SELLEVEXReminderEvent()
		{
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public SELLEVEXReminderEvent(SELLEVEXReminderEvent other) : this()
		{
			timeZone_ = other.timeZone_;
			pGuid_ = other.pGuid_;
			priority_ = other.priority_;
			describe_ = other.describe_;
			dueDate_ = other.dueDate_;
			dueDateIsAllDay_ = other.dueDateIsAllDay_;
			startDate_ = other.startDate_;
			endDate_ = other.endDate_;
			startDateIsAllDay_ = other.startDateIsAllDay_;
			recurrence_ = other.recurrence_ != null ? other.recurrence_.Clone() : null;
			titleDocument_ = other.titleDocument_;
			notesDocument_ = other.notesDocument_;
			reminderBase_ = other.reminderBase_ != null ? other.reminderBase_.Clone() : null;
			alarms_ = other.alarms_.Clone();
			modifiedProperty_ = other.modifiedProperty_;
			sequenceNum_ = other.sequenceNum_;
			_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public SELLEVEXReminderEvent Clone()
		{
			return new SELLEVEXReminderEvent(this);
		}

		public const int TimeZoneFieldNumber = 1;
		private string timeZone_ = "";

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public string TimeZone
		{
			get { return timeZone_; }
			set { timeZone_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int PGuidFieldNumber = 2;
		private string pGuid_ = "";

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public string PGuid
		{
			get { return pGuid_; }
			set { pGuid_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int PriorityFieldNumber = 3;
		private int priority_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int Priority
		{
			get { return priority_; }
			set { priority_ = value; }
		}

		public const int DescribeFieldNumber = 4;
		private string describe_ = "";

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public string Describe
		{
			get { return describe_; }
			set { describe_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int DueDateFieldNumber = 5;
		private long dueDate_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public long DueDate
		{
			get { return dueDate_; }
			set { dueDate_ = value; }
		}

		public const int DueDateIsAllDayFieldNumber = 6;
		private bool dueDateIsAllDay_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool DueDateIsAllDay
		{
			get { return dueDateIsAllDay_; }
			set { dueDateIsAllDay_ = value; }
		}

		public const int StartDateFieldNumber = 7;
		private long startDate_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public long StartDate
		{
			get { return startDate_; }
			set { startDate_ = value; }
		}

		public const int EndDateFieldNumber = 8;
		private long endDate_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public long EndDate
		{
			get { return endDate_; }
			set { endDate_ = value; }
		}

		public const int StartDateIsAllDayFieldNumber = 9;
		private bool startDateIsAllDay_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool StartDateIsAllDay
		{
			get { return startDateIsAllDay_; }
			set { startDateIsAllDay_ = value; }
		}

		public const int RecurrenceFieldNumber = 10;
		private SELLEVEXReminderRecurrence recurrence_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public SELLEVEXReminderRecurrence Recurrence
		{
			get { return recurrence_; }
			set { recurrence_ = value; }
		}

		public const int TitleDocumentFieldNumber = 11;
		private ByteString titleDocument_ = ByteString.Empty;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public ByteString TitleDocument
		{
			get { return titleDocument_; }
			set { titleDocument_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int NotesDocumentFieldNumber = 12;
		private ByteString notesDocument_ = ByteString.Empty;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public ByteString NotesDocument
		{
			get { return notesDocument_; }
			set { notesDocument_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		public const int ReminderBaseFieldNumber = 13;
		private SELLEVEXReminderBase reminderBase_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public SELLEVEXReminderBase ReminderBase
		{
			get { return reminderBase_; }
			set { reminderBase_ = value; }
		}

		public const int AlarmsFieldNumber = 14;
		private static readonly FieldCodec<SELLEVEXReminderAlarm> _repeated_alarms_codec = FieldCodec.ForMessage(114u, SELLEVEXReminderAlarm.Parser);
		private readonly RepeatedField<SELLEVEXReminderAlarm> alarms_ = new RepeatedField<SELLEVEXReminderAlarm>();

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public RepeatedField<SELLEVEXReminderAlarm> Alarms
		{
			get { return alarms_; }
		}

		public const int ModifiedPropertyFieldNumber = 15;
		private int modifiedProperty_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int ModifiedProperty
		{
			get { return modifiedProperty_; }
			set { modifiedProperty_ = value; }
		}

		public const int SequenceNumFieldNumber = 16;
		private int sequenceNum_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int SequenceNum
		{
			get { return sequenceNum_; }
			set { sequenceNum_ = value; }
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override bool Equals(object other)
		{
			return Equals(other as SELLEVEXReminderEvent);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool Equals(SELLEVEXReminderEvent other)
		{
			if (ReferenceEquals(other, null)) return false;
			if (ReferenceEquals(other, this)) return true;
			if (TimeZone != other.TimeZone) return false;
			if (PGuid != other.PGuid) return false;
			if (Priority != other.Priority) return false;
			if (Describe != other.Describe) return false;
			if (DueDate != other.DueDate) return false;
			if (DueDateIsAllDay != other.DueDateIsAllDay) return false;
			if (StartDate != other.StartDate) return false;
			if (EndDate != other.EndDate) return false;
			if (StartDateIsAllDay != other.StartDateIsAllDay) return false;
			if (!Equals(Recurrence, other.Recurrence)) return false;
			if (TitleDocument != other.TitleDocument) return false;
			if (NotesDocument != other.NotesDocument) return false;
			if (!Equals(ReminderBase, other.ReminderBase)) return false;
			if (!alarms_.Equals(other.alarms_)) return false;
			if (ModifiedProperty != other.ModifiedProperty) return false;
			if (SequenceNum != other.SequenceNum) return false;
			return Equals(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override int GetHashCode()
		{
			int hash = 1;
			if (TimeZone.Length != 0) hash ^= TimeZone.GetHashCode();
			if (PGuid.Length != 0) hash ^= PGuid.GetHashCode();
			if (Priority != 0) hash ^= Priority.GetHashCode();
			if (Describe.Length != 0) hash ^= Describe.GetHashCode();
			if (DueDate != 0L) hash ^= DueDate.GetHashCode();
			if (DueDateIsAllDay) hash ^= DueDateIsAllDay.GetHashCode();
			if (StartDate != 0L) hash ^= StartDate.GetHashCode();
			if (EndDate != 0L) hash ^= EndDate.GetHashCode();
			if (StartDateIsAllDay) hash ^= StartDateIsAllDay.GetHashCode();
			if (recurrence_ != null) hash ^= Recurrence.GetHashCode();
			if (TitleDocument.Length != 0) hash ^= TitleDocument.GetHashCode();
			if (NotesDocument.Length != 0) hash ^= NotesDocument.GetHashCode();
			if (reminderBase_ != null) hash ^= ReminderBase.GetHashCode();
			hash ^= alarms_.GetHashCode();
			if (ModifiedProperty != 0) hash ^= ModifiedProperty.GetHashCode();
			if (SequenceNum != 0) hash ^= SequenceNum.GetHashCode();
			if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
			return hash;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override string ToString()
		{
			return JsonFormatter.ToDiagnosticString(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void WriteTo(CodedOutputStream output)
		{
			output.WriteRawMessage(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		void IBufferMessage.InternalWriteTo(ref WriteContext output)
		{
			if (TimeZone.Length != 0)
			{
				output.WriteRawTag(10);
				output.WriteString(TimeZone);
			}
			if (PGuid.Length != 0)
			{
				output.WriteRawTag(18);
				output.WriteString(PGuid);
			}
			if (Priority != 0)
			{
				output.WriteRawTag(24);
				output.WriteInt32(Priority);
			}
			if (Describe.Length != 0)
			{
				output.WriteRawTag(34);
				output.WriteString(Describe);
			}
			if (DueDate != 0L)
			{
				output.WriteRawTag(40);
				output.WriteInt64(DueDate);
			}
			if (DueDateIsAllDay)
			{
				output.WriteRawTag(48);
				output.WriteBool(DueDateIsAllDay);
			}
			if (StartDate != 0L)
			{
				output.WriteRawTag(56);
				output.WriteInt64(StartDate);
			}
			if (EndDate != 0L)
			{
				output.WriteRawTag(64);
				output.WriteInt64(EndDate);
			}
			if (StartDateIsAllDay)
			{
				output.WriteRawTag(72);
				output.WriteBool(StartDateIsAllDay);
			}
			if (recurrence_ != null)
			{
				output.WriteRawTag(82);
				output.WriteMessage(Recurrence);
			}
			if (TitleDocument.Length != 0)
			{
				output.WriteRawTag(90);
				output.WriteBytes(TitleDocument);
			}
			if (NotesDocument.Length != 0)
			{
				output.WriteRawTag(98);
				output.WriteBytes(NotesDocument);
			}
			if (reminderBase_ != null)
			{
				output.WriteRawTag(106);
				output.WriteMessage(ReminderBase);
			}
			alarms_.WriteTo(ref output, _repeated_alarms_codec);
			if (ModifiedProperty != 0)
			{
				output.WriteRawTag(120);
				output.WriteInt32(ModifiedProperty);
			}
			if (SequenceNum != 0)
			{
				output.WriteRawTag(128, 1);
				output.WriteInt32(SequenceNum);
			}
			if (_unknownFields != null)
			{
				_unknownFields.WriteTo(ref output);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int CalculateSize()
		{
			int size = 0;
			if (TimeZone.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(TimeZone);
			if (PGuid.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(PGuid);
			if (Priority != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Priority);
			if (Describe.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Describe);
			if (DueDate != 0L) size += 1 + CodedOutputStream.ComputeInt64Size(DueDate);
			if (DueDateIsAllDay) size += 1 + 1;
			if (StartDate != 0L) size += 1 + CodedOutputStream.ComputeInt64Size(StartDate);
			if (EndDate != 0L) size += 1 + CodedOutputStream.ComputeInt64Size(EndDate);
			if (StartDateIsAllDay) size += 1 + 1;
			if (recurrence_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(Recurrence);
			if (TitleDocument.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(TitleDocument);
			if (NotesDocument.Length != 0) size += 1 + CodedOutputStream.ComputeBytesSize(NotesDocument);
			if (reminderBase_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(ReminderBase);
			size += alarms_.CalculateSize(_repeated_alarms_codec);
			if (ModifiedProperty != 0) size += 1 + CodedOutputStream.ComputeInt32Size(ModifiedProperty);
			if (SequenceNum != 0) size += 2 + CodedOutputStream.ComputeInt32Size(SequenceNum);
			if (_unknownFields != null) size += _unknownFields.CalculateSize();
			return size;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void MergeFrom(SELLEVEXReminderEvent other)
		{
			if (other == null) return;
			if (other.TimeZone.Length != 0) TimeZone = other.TimeZone;
			if (other.PGuid.Length != 0) PGuid = other.PGuid;
			if (other.Priority != 0) Priority = other.Priority;
			if (other.Describe.Length != 0) Describe = other.Describe;
			if (other.DueDate != 0L) DueDate = other.DueDate;
			if (other.DueDateIsAllDay) DueDateIsAllDay = other.DueDateIsAllDay;
			if (other.StartDate != 0L) StartDate = other.StartDate;
			if (other.EndDate != 0L) EndDate = other.EndDate;
			if (other.StartDateIsAllDay) StartDateIsAllDay = other.StartDateIsAllDay;
			if (other.recurrence_ != null)
			{
				if (recurrence_ == null) Recurrence = new SELLEVEXReminderRecurrence();
				Recurrence.MergeFrom(other.Recurrence);
			}
			if (other.TitleDocument.Length != 0) TitleDocument = other.TitleDocument;
			if (other.NotesDocument.Length != 0) NotesDocument = other.NotesDocument;
			if (other.reminderBase_ != null)
			{
				if (reminderBase_ == null) ReminderBase = new SELLEVEXReminderBase();
				ReminderBase.MergeFrom(other.ReminderBase);
			}
			alarms_.Add((IEnumerable<SELLEVEXReminderAlarm>)other.alarms_);
			if (other.ModifiedProperty != 0) ModifiedProperty = other.ModifiedProperty;
			if (other.SequenceNum != 0) SequenceNum = other.SequenceNum;
			_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void MergeFrom(CodedInputStream input)
		{
			input.ReadRawMessage(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		void IBufferMessage.InternalMergeFrom(ref ParseContext input)
		{
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			{
				switch (tag)
				{
					default:
						_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
						break;
					case 10:
						TimeZone = input.ReadString();
						break;
					case 18:
						PGuid = input.ReadString();
						break;
					case 24:
						Priority = input.ReadInt32();
						break;
					case 34:
						Describe = input.ReadString();
						break;
					case 40:
						DueDate = input.ReadInt64();
						break;
					case 48:
						DueDateIsAllDay = input.ReadBool();
						break;
					case 56:
						StartDate = input.ReadInt64();
						break;
					case 64:
						EndDate = input.ReadInt64();
						break;
					case 72:
						StartDateIsAllDay = input.ReadBool();
						break;
					case 82:
						if (recurrence_ == null) Recurrence = new SELLEVEXReminderRecurrence();
						input.ReadMessage(Recurrence);
						break;
					case 90:
						TitleDocument = input.ReadBytes();
						break;
					case 98:
						NotesDocument = input.ReadBytes();
						break;
					case 106:
						if (reminderBase_ == null) ReminderBase = new SELLEVEXReminderBase();
						input.ReadMessage(ReminderBase);
						break;
					case 114:
						alarms_.AddEntriesFrom(ref input, _repeated_alarms_codec);
						break;
					case 120:
						ModifiedProperty = input.ReadInt32();
						break;
					case 128:
						SequenceNum = input.ReadInt32();
						break;
				}
			}
		}
	}
}
