using System.CodeDom.Compiler;
using System.Diagnostics;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

public sealed class SELLEVEXReminderAlarm : pb::IMessage<SELLEVEXReminderAlarm>, pb::IBufferMessage
{
    private static readonly pb::MessageParser<SELLEVEXReminderAlarm> _parser = new pb::MessageParser<SELLEVEXReminderAlarm>(() => new SELLEVEXReminderAlarm());
    private pb::UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static pb::MessageParser<SELLEVEXReminderAlarm> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor
    {
        get { return SELLEVEXDeviceReflection.Descriptor.MessageTypes[24]; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderAlarm()
    {
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderAlarm(SELLEVEXReminderAlarm other) : this()
    {
        onDate_ = other.onDate_;
        structuredLocation_ = other.structuredLocation_ != null ? other.structuredLocation_.Clone() : null;
        proximity_ = other.proximity_;
        reminderBase_ = other.reminderBase_ != null ? other.reminderBase_.Clone() : null;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderAlarm Clone()
    {
        return new SELLEVEXReminderAlarm(this);
    }

    public const int OnDateFieldNumber = 1;
    private long onDate_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public long OnDate
    {
        get { return onDate_; }
        set { onDate_ = value; }
    }

    public const int StructuredLocationFieldNumber = 2;
    private SELLEVEXReminderLocation structuredLocation_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderLocation StructuredLocation
    {
        get { return structuredLocation_; }
        set { structuredLocation_ = value; }
    }

    public const int ProximityFieldNumber = 3;
    private int proximity_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int Proximity
    {
        get { return proximity_; }
        set { proximity_ = value; }
    }

    public const int ReminderBaseFieldNumber = 4;
    private SELLEVEXReminderBase reminderBase_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderBase ReminderBase
    {
        get { return reminderBase_; }
        set { reminderBase_ = value; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override bool Equals(object other)
    {
        return Equals(other as SELLEVEXReminderAlarm);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool Equals(SELLEVEXReminderAlarm other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        if (OnDate != other.OnDate) return false;
        if (!object.Equals(StructuredLocation, other.StructuredLocation)) return false;
        if (Proximity != other.Proximity) return false;
        if (!object.Equals(ReminderBase, other.ReminderBase)) return false;
        return object.Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        int hash = 1;
        if (OnDate != 0L) hash ^= OnDate.GetHashCode();
        if (structuredLocation_ != null) hash ^= StructuredLocation.GetHashCode();
        if (Proximity != 0) hash ^= Proximity.GetHashCode();
        if (reminderBase_ != null) hash ^= ReminderBase.GetHashCode();
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override string ToString()
    {
        return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output)
    {
        output.WriteRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output)
    {
        if (OnDate != 0L)
        {
            output.WriteRawTag(8);
            output.WriteInt64(OnDate);
        }
        if (structuredLocation_ != null)
        {
            output.WriteRawTag(18);
            output.WriteMessage(StructuredLocation);
        }
        if (Proximity != 0)
        {
            output.WriteRawTag(24);
            output.WriteInt32(Proximity);
        }
        if (reminderBase_ != null)
        {
            output.WriteRawTag(34);
            output.WriteMessage(ReminderBase);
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
        if (OnDate != 0L)
        {
            size += 1 + pb::CodedOutputStream.ComputeInt64Size(OnDate);
        }
        if (structuredLocation_ != null)
        {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(StructuredLocation);
        }
        if (Proximity != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Proximity);
        }
        if (reminderBase_ != null)
        {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReminderBase);
        }
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(SELLEVEXReminderAlarm other)
    {
        if (other == null)
        {
            return;
        }
        if (other.OnDate != 0L)
        {
            OnDate = other.OnDate;
        }
        if (other.structuredLocation_ != null)
        {
            if (structuredLocation_ == null)
            {
                StructuredLocation = new SELLEVEXReminderLocation();
            }
            StructuredLocation.MergeFrom(other.StructuredLocation);
        }
        if (other.Proximity != 0)
        {
            Proximity = other.Proximity;
        }
        if (other.reminderBase_ != null)
        {
            if (reminderBase_ == null)
            {
                ReminderBase = new SELLEVEXReminderBase();
            }
            ReminderBase.MergeFrom(other.ReminderBase);
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input)
    {
        input.ReadRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 8:
                    {
                        OnDate = input.ReadInt64();
                        break;
                    }
                case 18:
                    {
                        if (structuredLocation_ == null)
                        {
                            StructuredLocation = new SELLEVEXReminderLocation();
                        }
                        input.ReadMessage(StructuredLocation);
                        break;
                    }
                case 24:
                    {
                        Proximity = input.ReadInt32();
                        break;
                    }
                case 34:
                    {
                        if (reminderBase_ == null)
                        {
                            ReminderBase = new SELLEVEXReminderBase();
                        }
                        input.ReadMessage(ReminderBase);
                        break;
                    }
            }
        }
    }
}

public sealed class SELLEVEXReminderRecurrence : pb::IMessage<SELLEVEXReminderRecurrence>, pb::IBufferMessage
{
    private static readonly pb::MessageParser<SELLEVEXReminderRecurrence> _parser = new pb::MessageParser<SELLEVEXReminderRecurrence>(() => new SELLEVEXReminderRecurrence());
    private pb::UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static pb::MessageParser<SELLEVEXReminderRecurrence> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor
    {
        get { return SELLEVEXDeviceReflection.Descriptor.MessageTypes[25]; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderRecurrence()
    {
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderRecurrence(SELLEVEXReminderRecurrence other) : this()
    {
        until_ = other.until_;
        freq_ = other.freq_;
        interval_ = other.interval_;
        weekStart_ = other.weekStart_;
        specifier_ = other.specifier_;
        daysOfTheWeek_ = other.daysOfTheWeek_;
        daysOfTheMonth_ = other.daysOfTheMonth_;
        daysOfTheYear_ = other.daysOfTheYear_;
        monthsOfTheYear_ = other.monthsOfTheYear_;
        setPositions_ = other.setPositions_;
        reminderBase_ = other.reminderBase_ != null ? other.reminderBase_.Clone() : null;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderRecurrence Clone()
    {
        return new SELLEVEXReminderRecurrence(this);
    }

    public const int UntilFieldNumber = 1;
    private long until_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public long Until
    {
        get { return until_; }
        set { until_ = value; }
    }

    public const int FreqFieldNumber = 2;
    private int freq_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int Freq
    {
        get { return freq_; }
        set { freq_ = value; }
    }

    public const int IntervalFieldNumber = 3;
    private int interval_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int Interval
    {
        get { return interval_; }
        set { interval_ = value; }
    }

    public const int WeekStartFieldNumber = 4;
    private int weekStart_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int WeekStart
    {
        get { return weekStart_; }
        set { weekStart_ = value; }
    }

    public const int SpecifierFieldNumber = 5;
    private string specifier_ = "";
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public string Specifier
    {
        get { return specifier_; }
        set { specifier_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int DaysOfTheWeekFieldNumber = 6;
    private pb::ByteString daysOfTheWeek_ = pb::ByteString.Empty;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public pb::ByteString DaysOfTheWeek
    {
        get { return daysOfTheWeek_; }
        set { daysOfTheWeek_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int DaysOfTheMonthFieldNumber = 7;
    private pb::ByteString daysOfTheMonth_ = pb::ByteString.Empty;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public pb::ByteString DaysOfTheMonth
    {
        get { return daysOfTheMonth_; }
        set { daysOfTheMonth_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int DaysOfTheYearFieldNumber = 8;
    private pb::ByteString daysOfTheYear_ = pb::ByteString.Empty;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public pb::ByteString DaysOfTheYear
    {
        get { return daysOfTheYear_; }
        set { daysOfTheYear_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int MonthsOfTheYearFieldNumber = 9;
    private pb::ByteString monthsOfTheYear_ = pb::ByteString.Empty;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public pb::ByteString MonthsOfTheYear
    {
        get { return monthsOfTheYear_; }
        set { monthsOfTheYear_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int SetPositionsFieldNumber = 10;
    private pb::ByteString setPositions_ = pb::ByteString.Empty;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public pb::ByteString SetPositions
    {
        get { return setPositions_; }
        set { setPositions_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int ReminderBaseFieldNumber = 11;
    private SELLEVEXReminderBase reminderBase_;
    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SELLEVEXReminderBase ReminderBase
    {
        get { return reminderBase_; }
        set { reminderBase_ = value; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override bool Equals(object other)
    {
        return Equals(other as SELLEVEXReminderRecurrence);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool Equals(SELLEVEXReminderRecurrence other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        if (Until != other.Until) return false;
        if (Freq != other.Freq) return false;
        if (Interval != other.Interval) return false;
        if (WeekStart != other.WeekStart) return false;
        if (Specifier != other.Specifier) return false;
        if (DaysOfTheWeek != other.DaysOfTheWeek) return false;
        if (DaysOfTheMonth != other.DaysOfTheMonth) return false;
        if (DaysOfTheYear != other.DaysOfTheYear) return false;
        if (MonthsOfTheYear != other.MonthsOfTheYear) return false;
        if (SetPositions != other.SetPositions) return false;
        if (!object.Equals(ReminderBase, other.ReminderBase)) return false;
        return object.Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        int hash = 1;
        if (Until != 0L) hash ^= Until.GetHashCode();
        if (Freq != 0) hash ^= Freq.GetHashCode();
        if (Interval != 0) hash ^= Interval.GetHashCode();
        if (WeekStart != 0) hash ^= WeekStart.GetHashCode();
        if (Specifier.Length != 0) hash ^= Specifier.GetHashCode();
        if (DaysOfTheWeek.Length != 0) hash ^= DaysOfTheWeek.GetHashCode();
        if (DaysOfTheMonth.Length != 0) hash ^= DaysOfTheMonth.GetHashCode();
        if (DaysOfTheYear.Length != 0) hash ^= DaysOfTheYear.GetHashCode();
        if (MonthsOfTheYear.Length != 0) hash ^= MonthsOfTheYear.GetHashCode();
        if (SetPositions.Length != 0) hash ^= SetPositions.GetHashCode();
        if (reminderBase_ != null) hash ^= ReminderBase.GetHashCode();
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override string ToString()
    {
        return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output)
    {
        output.WriteRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output)
    {
        if (Until != 0L)
        {
            output.WriteRawTag(8);
            output.WriteInt64(Until);
        }
        if (Freq != 0)
        {
            output.WriteRawTag(16);
            output.WriteInt32(Freq);
        }
        if (Interval != 0)
        {
            output.WriteRawTag(24);
            output.WriteInt32(Interval);
        }
        if (WeekStart != 0)
        {
            output.WriteRawTag(32);
            output.WriteInt32(WeekStart);
        }
        if (Specifier.Length != 0)
        {
            output.WriteRawTag(42);
            output.WriteString(Specifier);
        }
        if (DaysOfTheWeek.Length != 0)
        {
            output.WriteRawTag(50);
            output.WriteBytes(DaysOfTheWeek);
        }
        if (DaysOfTheMonth.Length != 0)
        {
            output.WriteRawTag(58);
            output.WriteBytes(DaysOfTheMonth);
        }
        if (DaysOfTheYear.Length != 0)
        {
            output.WriteRawTag(66);
            output.WriteBytes(DaysOfTheYear);
        }
        if (MonthsOfTheYear.Length != 0)
        {
            output.WriteRawTag(74);
            output.WriteBytes(MonthsOfTheYear);
        }
        if (SetPositions.Length != 0)
        {
            output.WriteRawTag(82);
            output.WriteBytes(SetPositions);
        }
        if (reminderBase_ != null)
        {
            output.WriteRawTag(90);
            output.WriteMessage(ReminderBase);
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
        if (Until != 0L)
        {
            size += 1 + pb::CodedOutputStream.ComputeInt64Size(Until);
        }
        if (Freq != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Freq);
        }
        if (Interval != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Interval);
        }
        if (WeekStart != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(WeekStart);
        }
        if (Specifier.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Specifier);
        }
        if (DaysOfTheWeek.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeBytesSize(DaysOfTheWeek);
        }
        if (DaysOfTheMonth.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeBytesSize(DaysOfTheMonth);
        }
        if (DaysOfTheYear.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeBytesSize(DaysOfTheYear);
        }
        if (MonthsOfTheYear.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeBytesSize(MonthsOfTheYear);
        }
        if (SetPositions.Length != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeBytesSize(SetPositions);
        }
        if (reminderBase_ != null)
        {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReminderBase);
        }
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(SELLEVEXReminderRecurrence other)
    {
        if (other == null)
        {
            return;
        }
        if (other.Until != 0L)
        {
            Until = other.Until;
        }
        if (other.Freq != 0)
        {
            Freq = other.Freq;
        }
        if (other.Interval != 0)
        {
            Interval = other.Interval;
        }
        if (other.WeekStart != 0)
        {
            WeekStart = other.WeekStart;
        }
        if (other.Specifier.Length != 0)
        {
            Specifier = other.Specifier;
        }
        if (other.DaysOfTheWeek.Length != 0)
        {
            DaysOfTheWeek = other.DaysOfTheWeek;
        }
        if (other.DaysOfTheMonth.Length != 0)
        {
            DaysOfTheMonth = other.DaysOfTheMonth;
        }
        if (other.DaysOfTheYear.Length != 0)
        {
            DaysOfTheYear = other.DaysOfTheYear;
        }
        if (other.MonthsOfTheYear.Length != 0)
        {
            MonthsOfTheYear = other.MonthsOfTheYear;
        }
        if (other.SetPositions.Length != 0)
        {
            SetPositions = other.SetPositions;
        }
        if (other.reminderBase_ != null)
        {
            if (reminderBase_ == null)
            {
                ReminderBase = new SELLEVEXReminderBase();
            }
            ReminderBase.MergeFrom(other.ReminderBase);
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input)
    {
        input.ReadRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 8:
                    {
                        Until = input.ReadInt64();
                        break;
                    }
                case 16:
                    {
                        Freq = input.ReadInt32();
                        break;
                    }
                case 24:
                    {
                        Interval = input.ReadInt32();
                        break;
                    }
                case 32:
                    {
                        WeekStart = input.ReadInt32();
                        break;
                    }
                case 42:
                    {
                        Specifier = input.ReadString();
                        break;
                    }
                case 50:
                    {
                        DaysOfTheWeek = input.ReadBytes();
                        break;
                    }
                case 58:
                    {
                        DaysOfTheMonth = input.ReadBytes();
                        break;
                    }
                case 66:
                    {
                        DaysOfTheYear = input.ReadBytes();
                        break;
                    }
                case 74:
                    {
                        MonthsOfTheYear = input.ReadBytes();
                        break;
                    }
                case 82:
                    {
                        SetPositions = input.ReadBytes();
                        break;
                    }
                case 90:
                    {
                        if (reminderBase_ == null)
                        {
                            ReminderBase = new SELLEVEXReminderBase();
                        }
                        input.ReadMessage(ReminderBase);
                        break;
                    }
            }
        }
    }
}
