/*
 * Defines two protobuf message types that read and write their fields in the protobuf binary wire
 * format through Google.Protobuf: SELLEVEXSafariHistory with five fields and SELLEVEXVoiceMail
 * with fourteen. Writing goes from WriteTo to the library's WriteRawMessage and back into
 * InternalWriteTo, which emits each non-default field as a one-byte tag and its value in
 * field-number order, then any unknown fields. CalculateSize must predict exactly that byte count.
 * Reading goes from Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, which dispatches
 * on each tag and keeps unrecognized ones in _unknownFields so they survive a round trip. Both
 * types describe themselves through entries of SELLEVEXDeviceReflection.Descriptor, so field
 * numbers and tags here must stay in step with that descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
/// <summary>
/// Holds one record of five scalar fields, each starting at its proto3 default of empty string or
/// zero. A field at its default is not written, hashed or merged, so an unset field and one set to
/// its default cannot be told apart.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed class SELLEVEXSafariHistory : pb::IMessage<SELLEVEXSafariHistory>, pb::IBufferMessage {
  /// <summary>
  /// Shared parser whose factory hands out a fresh empty instance for each parse, so parsed
  /// messages share no state with each other or with this static.
  /// </summary>
  private static readonly pb::MessageParser<SELLEVEXSafariHistory> _parser = new pb::MessageParser<SELLEVEXSafariHistory>(() => new SELLEVEXSafariHistory());
  /// <summary>
  /// Holds fields read from input whose tags this type does not recognize. It stays null until the
  /// first such field appears, which is why every use checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<SELLEVEXSafariHistory> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 11 is this message's position in the descriptor's message-type list; if message types
    // are reordered in the descriptor, this index must move with them or reflection will describe
    // the wrong type.
    get { return global::SELLEVEXDeviceReflection.Descriptor.MessageTypes[11]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXSafariHistory() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXSafariHistory(SELLEVEXSafariHistory other) : this() {
    // Sharing the string references is enough because .NET strings are immutable, while the
    // unknown-field set below is cloned so later merges into the copy leave the source untouched.
    sTitle_ = other.sTitle_;
    sURL_ = other.sURL_;
    sVisitCount_ = other.sVisitCount_;
    sDate_ = other.sDate_;
    sDateStr_ = other.sDateStr_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXSafariHistory Clone() {
    return new SELLEVEXSafariHistory(this);
  }

  /// <summary>Field number for the "sTitle" field.</summary>
  public const int STitleFieldNumber = 1;
  /// <summary>
  /// Defaults to the empty string rather than null, and the setter rejects null, so every reader
  /// may call Length without a null check.
  /// </summary>
  private string sTitle_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string STitle {
    get { return sTitle_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, keeping the non-null invariant that
      // Equals, GetHashCode, CalculateSize and InternalWriteTo rely on when they read Length.
      sTitle_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "sURL" field.</summary>
  public const int SURLFieldNumber = 2;
  private string sURL_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string SURL {
    get { return sURL_; }
    set {
      sURL_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "sVisitCount" field.</summary>
  public const int SVisitCountFieldNumber = 3;
  /// <summary>
  /// Zero means unset: a count of 0 is not written to output, and after parsing it cannot be
  /// distinguished from an absent field.
  /// </summary>
  private int sVisitCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int SVisitCount {
    get { return sVisitCount_; }
    set {
      sVisitCount_ = value;
    }
  }

  /// <summary>Field number for the "sDate" field.</summary>
  public const int SDateFieldNumber = 4;
  /// <summary>
  /// Written as a 64-bit varint; 0 doubles as unset, so a value that really is 0 never appears on
  /// the wire.
  /// </summary>
  private long sDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public long SDate {
    get { return sDate_; }
    set {
      sDate_ = value;
    }
  }

  /// <summary>Field number for the "sDateStr" field.</summary>
  public const int SDateStrFieldNumber = 5;
  private string sDateStr_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string SDateStr {
    get { return sDateStr_; }
    set {
      sDateStr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    // Any object that is not an SELLEVEXSafariHistory, null included, compares as not equal.
    return Equals(other as SELLEVEXSafariHistory);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(SELLEVEXSafariHistory other) {
    // Comparison is by value, using ordinal string equality and numeric equality and then the
    // unknown-field sets, so two messages parsed from the same bytes compare equal.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (STitle != other.STitle) return false;
    if (SURL != other.SURL) return false;
    if (SVisitCount != other.SVisitCount) return false;
    if (SDate != other.SDate) return false;
    if (SDateStr != other.SDateStr) return false;
    // The static object.Equals treats two nulls as equal, so two messages that both lack unknown
    // fields still match here.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, mirroring what is serialized. For example a
    // message with only SVisitCount = 5 hashes to 1 ^ 5 = 4, since int.GetHashCode returns the
    // value itself.
    int hash = 1;
    if (STitle.Length != 0) hash ^= STitle.GetHashCode();
    if (SURL.Length != 0) hash ^= SURL.GetHashCode();
    if (SVisitCount != 0) hash ^= SVisitCount.GetHashCode();
    if (SDate != 0L) hash ^= SDate.GetHashCode();
    if (SDateStr.Length != 0) hash ^= SDateStr.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    // Renders the message as JSON text for logs and debugging; this text is not the binary form
    // that WriteTo produces.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // Hands the stream to the library, which calls back into InternalWriteTo below with a write
    // context.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Tag 10 is field 1 with wire type 2, which is length-delimited: (1 << 3) | 2 = 10. Fields are
    // written only when non-default, in ascending field-number order.
    if (STitle.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(STitle);
    }
    if (SURL.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(SURL);
    }
    if (SVisitCount != 0) {
      // Tag 24 is field 3 with wire type 0, which is varint: (3 << 3) | 0 = 24.
      output.WriteRawTag(24);
      output.WriteInt32(SVisitCount);
    }
    if (SDate != 0L) {
      // Tag 32 is field 4 as a varint: (4 << 3) | 0 = 32.
      output.WriteRawTag(32);
      output.WriteInt64(SDate);
    }
    if (SDateStr.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(SDateStr);
    }
    // Unknown fields go after the known ones, so data carried under field numbers this type lacks
    // is passed through rather than dropped.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Each tag costs exactly 1 byte because every tag value in this type is below 128 and fits in
    // one varint byte. ComputeStringSize adds the length prefix and the UTF-8 bytes, so a
    // 3-character ASCII title costs 1 + (1 + 3) = 5 bytes.
    int size = 0;
    if (STitle.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(STitle);
    }
    if (SURL.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SURL);
    }
    if (SVisitCount != 0) {
      // Varint size grows with magnitude: SVisitCount = 300 needs 2 bytes, giving 1 + 2 = 3. A
      // negative int32 is sign-extended to 10 bytes, giving 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SVisitCount);
    }
    if (SDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(SDate);
    }
    if (SDateStr.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SDateStr);
    }
    if (_unknownFields != null) {
      // Must match what _unknownFields.WriteTo emits, or a buffer sized from this result would be
      // too small or too large.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(SELLEVEXSafariHistory other) {
    // A null source is a no-op rather than an error.
    if (other == null) {
      return;
    }
    // Only non-default source fields overwrite this one, so merging can set a field but never
    // clear it; to reset a value to empty or zero, assign the property directly.
    if (other.STitle.Length != 0) {
      STitle = other.STitle;
    }
    if (other.SURL.Length != 0) {
      SURL = other.SURL;
    }
    if (other.SVisitCount != 0) {
      SVisitCount = other.SVisitCount;
    }
    if (other.SDate != 0L) {
      SDate = other.SDate;
    }
    if (other.SDateStr.Length != 0) {
      SDateStr = other.SDateStr;
    }
    // Combines the unknown fields of both sides; the result stays null when neither side had any.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Passes the stream to the library, which drives InternalMergeFrom. Fields already set here
    // and absent from the input keep their values.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. A tag that repeats simply
    // overwrites the earlier value, so the last occurrence wins.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not listed below, including a known field number that arrives with a different
          // wire type and so a different tag value, is stored whole in _unknownFields instead of
          // failing the parse.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // Assigns through the property, so the non-null check applies; ReadString decodes the
          // UTF-8 bytes that follow the length prefix.
          STitle = input.ReadString();
          break;
        }
        case 18: {
          SURL = input.ReadString();
          break;
        }
        case 24: {
          SVisitCount = input.ReadInt32();
          break;
        }
        case 32: {
          SDate = input.ReadInt64();
          break;
        }
        case 42: {
          // Field 5 is length-delimited: (5 << 3) | 2 = 42.
          SDateStr = input.ReadString();
          break;
        }
      }
    }
  }
}

/// <summary>
/// Holds one record of fourteen fields: seven numeric, five of them int32 and two int64, all as
/// varints, and seven strings. It follows the same default-means-unset rules for writing, hashing
/// and merging as SELLEVEXSafariHistory.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed class SELLEVEXVoiceMail : pb::IMessage<SELLEVEXVoiceMail>, pb::IBufferMessage {
  /// <summary>
  /// Shared parser; each parse starts from a fresh empty instance built by this factory.
  /// </summary>
  private static readonly pb::MessageParser<SELLEVEXVoiceMail> _parser = new pb::MessageParser<SELLEVEXVoiceMail>(() => new SELLEVEXVoiceMail());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<SELLEVEXVoiceMail> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 12 in the same descriptor list, the entry after SELLEVEXSafariHistory; it must follow
    // any reordering of that list.
    get { return global::SELLEVEXDeviceReflection.Descriptor.MessageTypes[12]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXVoiceMail() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXVoiceMail(SELLEVEXVoiceMail other) : this() {
    // All fourteen backing fields are copied. A new field must be added here and in Equals,
    // GetHashCode, InternalWriteTo, CalculateSize, MergeFrom and the parse switch, or copies and
    // round trips lose it.
    vRowid_ = other.vRowid_;
    vRemoteUid_ = other.vRemoteUid_;
    vDate_ = other.vDate_;
    vToken_ = other.vToken_;
    vSender_ = other.vSender_;
    vCallbackNum_ = other.vCallbackNum_;
    vDuration_ = other.vDuration_;
    vExpiration_ = other.vExpiration_;
    vTrashedDate_ = other.vTrashedDate_;
    vFlags_ = other.vFlags_;
    vUrl_ = other.vUrl_;
    vPath_ = other.vPath_;
    vReceiver_ = other.vReceiver_;
    vLabel_ = other.vLabel_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXVoiceMail Clone() {
    return new SELLEVEXVoiceMail(this);
  }

  /// <summary>Field number for the "vRowid" field.</summary>
  public const int VRowidFieldNumber = 1;
  /// <summary>
  /// Zero is treated as unset and left out of the output.
  /// </summary>
  private int vRowid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int VRowid {
    get { return vRowid_; }
    set {
      vRowid_ = value;
    }
  }

  /// <summary>Field number for the "vRemoteUid" field.</summary>
  public const int VRemoteUidFieldNumber = 2;
  private int vRemoteUid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int VRemoteUid {
    get { return vRemoteUid_; }
    set {
      vRemoteUid_ = value;
    }
  }

  /// <summary>Field number for the "vDate" field.</summary>
  public const int VDateFieldNumber = 3;
  private long vDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public long VDate {
    get { return vDate_; }
    set {
      vDate_ = value;
    }
  }

  /// <summary>Field number for the "vToken" field.</summary>
  public const int VTokenFieldNumber = 4;
  /// <summary>
  /// Empty by default and never null, because the setter rejects null; this holds for every string
  /// property of this type.
  /// </summary>
  private string vToken_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string VToken {
    get { return vToken_; }
    set {
      vToken_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "vSender" field.</summary>
  public const int VSenderFieldNumber = 5;
  private string vSender_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string VSender {
    get { return vSender_; }
    set {
      vSender_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "vCallbackNum" field.</summary>
  public const int VCallbackNumFieldNumber = 6;
  private string vCallbackNum_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string VCallbackNum {
    get { return vCallbackNum_; }
    set {
      vCallbackNum_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "vDuration" field.</summary>
  public const int VDurationFieldNumber = 7;
  private int vDuration_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int VDuration {
    get { return vDuration_; }
    set {
      vDuration_ = value;
    }
  }

  /// <summary>Field number for the "vExpiration" field.</summary>
  public const int VExpirationFieldNumber = 8;
  private int vExpiration_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int VExpiration {
    get { return vExpiration_; }
    set {
      vExpiration_ = value;
    }
  }

  /// <summary>Field number for the "vTrashedDate" field.</summary>
  public const int VTrashedDateFieldNumber = 9;
  private long vTrashedDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public long VTrashedDate {
    get { return vTrashedDate_; }
    set {
      vTrashedDate_ = value;
    }
  }

  /// <summary>Field number for the "vFlags" field.</summary>
  public const int VFlagsFieldNumber = 10;
  /// <summary>
  /// Held as a plain int32. A negative value, such as one with the top bit set, is written as a
  /// sign-extended 10-byte varint and costs 11 bytes with its tag.
  /// </summary>
  private int vFlags_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int VFlags {
    get { return vFlags_; }
    set {
      vFlags_ = value;
    }
  }

  /// <summary>Field number for the "vUrl" field.</summary>
  public const int VUrlFieldNumber = 11;
  private string vUrl_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string VUrl {
    get { return vUrl_; }
    set {
      vUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "vPath" field.</summary>
  public const int VPathFieldNumber = 12;
  private string vPath_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string VPath {
    get { return vPath_; }
    set {
      vPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "vReceiver" field.</summary>
  public const int VReceiverFieldNumber = 13;
  private string vReceiver_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string VReceiver {
    get { return vReceiver_; }
    set {
      vReceiver_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "vLabel" field.</summary>
  public const int VLabelFieldNumber = 14;
  private string vLabel_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string VLabel {
    get { return vLabel_; }
    set {
      vLabel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as SELLEVEXVoiceMail);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(SELLEVEXVoiceMail other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are checked in field-number order, and the first difference ends the comparison.
    if (VRowid != other.VRowid) return false;
    if (VRemoteUid != other.VRemoteUid) return false;
    if (VDate != other.VDate) return false;
    if (VToken != other.VToken) return false;
    if (VSender != other.VSender) return false;
    if (VCallbackNum != other.VCallbackNum) return false;
    if (VDuration != other.VDuration) return false;
    if (VExpiration != other.VExpiration) return false;
    if (VTrashedDate != other.VTrashedDate) return false;
    if (VFlags != other.VFlags) return false;
    if (VUrl != other.VUrl) return false;
    if (VPath != other.VPath) return false;
    if (VReceiver != other.VReceiver) return false;
    if (VLabel != other.VLabel) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so equal messages always produce equal
    // hashes regardless of how they were built.
    int hash = 1;
    if (VRowid != 0) hash ^= VRowid.GetHashCode();
    if (VRemoteUid != 0) hash ^= VRemoteUid.GetHashCode();
    if (VDate != 0L) hash ^= VDate.GetHashCode();
    if (VToken.Length != 0) hash ^= VToken.GetHashCode();
    if (VSender.Length != 0) hash ^= VSender.GetHashCode();
    if (VCallbackNum.Length != 0) hash ^= VCallbackNum.GetHashCode();
    if (VDuration != 0) hash ^= VDuration.GetHashCode();
    if (VExpiration != 0) hash ^= VExpiration.GetHashCode();
    if (VTrashedDate != 0L) hash ^= VTrashedDate.GetHashCode();
    if (VFlags != 0) hash ^= VFlags.GetHashCode();
    if (VUrl.Length != 0) hash ^= VUrl.GetHashCode();
    if (VPath.Length != 0) hash ^= VPath.GetHashCode();
    if (VReceiver.Length != 0) hash ^= VReceiver.GetHashCode();
    if (VLabel.Length != 0) hash ^= VLabel.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Tag 8 is field 1 as a varint: (1 << 3) | 0 = 8. Every numeric field of this type uses wire
    // type 0 and every string uses wire type 2.
    if (VRowid != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(VRowid);
    }
    if (VRemoteUid != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(VRemoteUid);
    }
    if (VDate != 0L) {
      output.WriteRawTag(24);
      output.WriteInt64(VDate);
    }
    if (VToken.Length != 0) {
      // Field 4 is length-delimited: (4 << 3) | 2 = 34.
      output.WriteRawTag(34);
      output.WriteString(VToken);
    }
    if (VSender.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(VSender);
    }
    if (VCallbackNum.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(VCallbackNum);
    }
    if (VDuration != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(VDuration);
    }
    if (VExpiration != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(VExpiration);
    }
    if (VTrashedDate != 0L) {
      // Field 9 as a 64-bit varint: (9 << 3) | 0 = 72.
      output.WriteRawTag(72);
      output.WriteInt64(VTrashedDate);
    }
    if (VFlags != 0) {
      output.WriteRawTag(80);
      output.WriteInt32(VFlags);
    }
    if (VUrl.Length != 0) {
      output.WriteRawTag(90);
      output.WriteString(VUrl);
    }
    if (VPath.Length != 0) {
      output.WriteRawTag(98);
      output.WriteString(VPath);
    }
    if (VReceiver.Length != 0) {
      output.WriteRawTag(106);
      output.WriteString(VReceiver);
    }
    if (VLabel.Length != 0) {
      // Tag 114 is field 14 length-delimited: (14 << 3) | 2 = 114, the largest tag here and still
      // under 128. A field number above 15 would need a two-byte tag, and the matching entry in
      // CalculateSize would need 2 in place of 1.
      output.WriteRawTag(114);
      output.WriteString(VLabel);
    }
    if (_unknownFields != null) {
      // Unknown fields are appended last, after all fourteen known fields.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Adds, for each non-default field, one tag byte plus the encoded value size. This must mirror
    // InternalWriteTo condition for condition, so a field added to one must be added to the other.
    int size = 0;
    if (VRowid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(VRowid);
    }
    if (VRemoteUid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(VRemoteUid);
    }
    if (VDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(VDate);
    }
    if (VToken.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(VToken);
    }
    if (VSender.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(VSender);
    }
    if (VCallbackNum.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(VCallbackNum);
    }
    if (VDuration != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(VDuration);
    }
    if (VExpiration != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(VExpiration);
    }
    if (VTrashedDate != 0L) {
      // Int64 varints range from 1 to 10 bytes; a VTrashedDate of 1 costs 1 + 1 = 2 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(VTrashedDate);
    }
    if (VFlags != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(VFlags);
    }
    if (VUrl.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(VUrl);
    }
    if (VPath.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(VPath);
    }
    if (VReceiver.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(VReceiver);
    }
    if (VLabel.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(VLabel);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(SELLEVEXVoiceMail other) {
    // Merging from null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // The same set-never-clear rule applies here: zero or empty source values never overwrite
    // existing ones.
    if (other.VRowid != 0) {
      VRowid = other.VRowid;
    }
    if (other.VRemoteUid != 0) {
      VRemoteUid = other.VRemoteUid;
    }
    if (other.VDate != 0L) {
      VDate = other.VDate;
    }
    if (other.VToken.Length != 0) {
      VToken = other.VToken;
    }
    if (other.VSender.Length != 0) {
      VSender = other.VSender;
    }
    if (other.VCallbackNum.Length != 0) {
      VCallbackNum = other.VCallbackNum;
    }
    if (other.VDuration != 0) {
      VDuration = other.VDuration;
    }
    if (other.VExpiration != 0) {
      VExpiration = other.VExpiration;
    }
    if (other.VTrashedDate != 0L) {
      VTrashedDate = other.VTrashedDate;
    }
    if (other.VFlags != 0) {
      VFlags = other.VFlags;
    }
    if (other.VUrl.Length != 0) {
      VUrl = other.VUrl;
    }
    if (other.VPath.Length != 0) {
      VPath = other.VPath;
    }
    if (other.VReceiver.Length != 0) {
      VReceiver = other.VReceiver;
    }
    if (other.VLabel.Length != 0) {
      VLabel = other.VLabel;
    }
    // Unknown fields from both messages are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Delegates to the library, which calls InternalMergeFrom with a parse context over this
    // stream.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // Reading stops when ReadTag returns 0 at the end of the input; for a repeated field number
    // the last value read is kept.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Tags with no case below are kept in _unknownFields, so the parse does not fail on them
          // and WriteTo emits them again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          // Reads a varint for field 1 with wire type 0, matching tag 8 from InternalWriteTo.
          VRowid = input.ReadInt32();
          break;
        }
        case 16: {
          VRemoteUid = input.ReadInt32();
          break;
        }
        case 24: {
          VDate = input.ReadInt64();
          break;
        }
        case 34: {
          VToken = input.ReadString();
          break;
        }
        case 42: {
          VSender = input.ReadString();
          break;
        }
        case 50: {
          VCallbackNum = input.ReadString();
          break;
        }
        case 56: {
          VDuration = input.ReadInt32();
          break;
        }
        case 64: {
          VExpiration = input.ReadInt32();
          break;
        }
        case 72: {
          // Field 9 with wire type 0: (9 << 3) | 0 = 72, read back as a 64-bit varint.
          VTrashedDate = input.ReadInt64();
          break;
        }
        case 80: {
          VFlags = input.ReadInt32();
          break;
        }
        case 90: {
          VUrl = input.ReadString();
          break;
        }
        case 98: {
          VPath = input.ReadString();
          break;
        }
        case 106: {
          VReceiver = input.ReadString();
          break;
        }
        case 114: {
          // Field 14 as a string. After this case the loop returns to ReadTag for the next field.
          VLabel = input.ReadString();
          break;
        }
      }
    }
  }
}

#endregion Designer generated code
