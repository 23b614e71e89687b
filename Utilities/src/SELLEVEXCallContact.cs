/*
 * Declares a protocol buffers message with a count, two strings, a three-valued state, two flags
 * and a repeated list of nested History records, where each record carries 21 fields of its own:
 * ids, strings, 64-bit values, int codes, a byte payload and flags. Both classes follow one cycle:
 * the shared static parser makes an empty instance, InternalMergeFrom fills it from tagged wire
 * data, and CalculateSize with InternalWriteTo turns it back into bytes, leaving out every field
 * still at its default. Tags that neither class knows are kept in an unknown-field set, so they
 * survive a parse-and-write round trip and count in equality and hashing. The outer descriptor is
 * found by index in SELLEVEXDeviceReflection, and History's descriptor is found through its
 * parent's nested types.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Each field sits in a private backing field that starts at its proto3 default: zero, empty
/// string, StateValueOff, false or an empty list. A field is written only when it differs from that
/// default, so after a round trip an unset field cannot be told apart from one set to its default
/// on purpose.
/// </summary>
public sealed class SELLEVEXCallContact : pb::IMessage<SELLEVEXCallContact>, pb::IBufferMessage {
  /// <summary>
  /// One parser shared by all callers; its factory lambda gives each parse a fresh, empty instance,
  /// so parsed messages never share state.
  /// </summary>
  private static readonly pb::MessageParser<SELLEVEXCallContact> _parser = new pb::MessageParser<SELLEVEXCallContact>(() => new SELLEVEXCallContact());
  /// <summary>
  /// Holds fields whose tags this class does not recognise. It stays null until the first such
  /// field arrives, which is why every use below either checks for null or goes through
  /// UnknownFieldSet helpers that accept null.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<SELLEVEXCallContact> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // The index depends on this message's position among the file's message types in
    // SELLEVEXDeviceReflection. Reordering messages in the schema changes it.
    get { return global::SELLEVEXDeviceReflection.Descriptor.MessageTypes[7]; }
  }

  /// <summary>
  /// Explicit interface implementation, so code that holds only an IMessage reference reaches the
  /// same static descriptor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXCallContact() {
  }

  /// <summary>
  /// Copy constructor used by Clone. Scalars, strings and the enum are assigned directly because
  /// they are values or immutable. The History list is cloned, so the copy can add or remove
  /// entries without changing the original.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXCallContact(SELLEVEXCallContact other) : this() {
    ccCount_ = other.ccCount_;
    ccName_ = other.ccName_;
    ccPhoneNumber_ = other.ccPhoneNumber_;
    stateValue_ = other.stateValue_;
    isDelete_ = other.isDelete_;
    hasCanImport_ = other.hasCanImport_;
    // RepeatedField.Clone also clones each History element, so editing an entry in the copy leaves
    // the source entry as it was.
    history_ = other.history_.Clone();
    // Cloning a null set gives null, so a source with no unknown fields produces a copy that has
    // none either.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXCallContact Clone() {
    return new SELLEVEXCallContact(this);
  }

  /// <summary>Field number for the "CcCount" field.</summary>
  public const int CcCountFieldNumber = 1;
  /// <summary>
  /// Field 1, a varint with tag 8 = 1 &lt;&lt; 3 | wire type 0; zero is the default and is never
  /// written.
  /// </summary>
  private int ccCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CcCount {
    get { return ccCount_; }
    set {
      ccCount_ = value;
    }
  }

  /// <summary>Field number for the "CcName" field.</summary>
  public const int CcNameFieldNumber = 2;
  /// <summary>
  /// Strings start empty rather than null, and the setter below rejects null, so the Length checks
  /// elsewhere can rely on a non-null value.
  /// </summary>
  private string ccName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string CcName {
    get { return ccName_; }
    set {
      // CheckNotNull throws ArgumentNullException for null; assign an empty string to clear the
      // field instead.
      ccName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "CcPhoneNumber" field.</summary>
  public const int CcPhoneNumberFieldNumber = 3;
  /// <summary>
  /// Field 3, tag 26 = 3 &lt;&lt; 3 | 2, where wire type 2 marks a length-prefixed UTF-8 string.
  /// </summary>
  private string ccPhoneNumber_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string CcPhoneNumber {
    get { return ccPhoneNumber_; }
    set {
      ccPhoneNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "StateValue" field.</summary>
  public const int StateValueFieldNumber = 4;
  /// <summary>
  /// Defaults to StateValueOff (0). StateValueOn and StateValueMixed are written as field 4 with
  /// tag 32, and Mixed, being -1, takes ten bytes because negative enum values are sign-extended to
  /// 64-bit varints.
  /// </summary>
  private global::SELLEVEXCallContact.Types.Control stateValue_ = global::SELLEVEXCallContact.Types.Control.StateValueOff;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::SELLEVEXCallContact.Types.Control StateValue {
    get { return stateValue_; }
    set {
      stateValue_ = value;
    }
  }

  /// <summary>Field number for the "IsDelete" field.</summary>
  public const int IsDeleteFieldNumber = 5;
  /// <summary>
  /// Field 5, tag 40. A true value costs two bytes, the tag plus a one-byte varint 1, and false is
  /// left out.
  /// </summary>
  private bool isDelete_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool IsDelete {
    get { return isDelete_; }
    set {
      isDelete_ = value;
    }
  }

  /// <summary>Field number for the "HasCanImport" field.</summary>
  public const int HasCanImportFieldNumber = 6;
  /// <summary>
  /// Field 6, tag 48, handled like IsDelete: only true is serialized or merged.
  /// </summary>
  private bool hasCanImport_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool HasCanImport {
    get { return hasCanImport_; }
    set {
      hasCanImport_ = value;
    }
  }

  /// <summary>Field number for the "History" field.</summary>
  public const int HistoryFieldNumber = 100;
  /// <summary>
  /// Codec for field 100 with wire type 2: 100 &lt;&lt; 3 | 2 = 802. As a varint this tag needs two
  /// bytes, which the codec counts when sizing and writing each element; entries are read back with
  /// History.Parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::SELLEVEXCallContact.Types.History> _repeated_history_codec
      = pb::FieldCodec.ForMessage(802, global::SELLEVEXCallContact.Types.History.Parser);
  /// <summary>
  /// Readonly and exposed without a setter, so callers change the list in place (Add, Clear, index
  /// assignment) and never replace it; parsing, merging and writing all use this one instance.
  /// </summary>
  private readonly pbc::RepeatedField<global::SELLEVEXCallContact.Types.History> history_ = new pbc::RepeatedField<global::SELLEVEXCallContact.Types.History>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::SELLEVEXCallContact.Types.History> History {
    get { return history_; }
  }

  /// <summary>
  /// Hands off to the typed overload. An argument of any other type becomes null through the as
  /// cast and so compares unequal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as SELLEVEXCallContact);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(SELLEVEXCallContact other) {
    // Returns false for null before touching any field; the reference check that follows avoids
    // walking the History list when a message is compared with itself.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares fields in declaration order, then the History lists, then the unknown-field sets. A
    // message parsed from bytes that held an unrecognised tag is therefore unequal to one built
    // with the same known fields.
    if (CcCount != other.CcCount) return false;
    if (CcName != other.CcName) return false;
    if (CcPhoneNumber != other.CcPhoneNumber) return false;
    if (StateValue != other.StateValue) return false;
    if (IsDelete != other.IsDelete) return false;
    if (HasCanImport != other.HasCanImport) return false;
    // RepeatedField equality goes element by element in order, so the same entries in a different
    // order make the messages unequal.
    if(!history_.Equals(other.history_)) return false;
    // Static object.Equals treats two null sets as equal and otherwise calls
    // UnknownFieldSet.Equals.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each field that is not at its default, the same test
    // used when writing. Equal messages therefore give equal hashes; since XOR ignores order,
    // distinct messages may still collide, which hash codes allow.
    int hash = 1;
    if (CcCount != 0) hash ^= CcCount.GetHashCode();
    if (CcName.Length != 0) hash ^= CcName.GetHashCode();
    if (CcPhoneNumber.Length != 0) hash ^= CcPhoneNumber.GetHashCode();
    // The enum is compared with its default member, StateValueOff, rather than with 0, matching
    // the check in InternalWriteTo and MergeFrom.
    if (StateValue != global::SELLEVEXCallContact.Types.Control.StateValueOff) hash ^= StateValue.GetHashCode();
    if (IsDelete != false) hash ^= IsDelete.GetHashCode();
    if (HasCanImport != false) hash ^= HasCanImport.GetHashCode();
    // The list is always mixed in, even when empty; an empty list adds the same value every time,
    // so hashes still agree with Equals.
    hash ^= history_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    // Returns the message as JSON text from JsonFormatter, for logging and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage moves to the span-based writer and calls InternalWriteTo below, so all the
    // per-field logic lives there.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Writes known fields in ascending field number, each after its raw tag, then the History
    // entries, then any unknown fields. Unknown fields therefore move to the end even when they
    // came first in the parsed input.
    if (CcCount != 0) {
      // Tag 8 = field 1 << 3 | wire type 0. A negative CcCount is written as a ten-byte varint.
      output.WriteRawTag(8);
      output.WriteInt32(CcCount);
    }
    // Empty strings are skipped; a non-empty one is written as its UTF-8 byte count followed by
    // the bytes.
    if (CcName.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(CcName);
    }
    if (CcPhoneNumber.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(CcPhoneNumber);
    }
    if (StateValue != global::SELLEVEXCallContact.Types.Control.StateValueOff) {
      output.WriteRawTag(32);
      // The enum goes out as its int value, so a number outside the three declared names that came
      // in through parsing is written back unchanged.
      output.WriteEnum((int) StateValue);
    }
    if (IsDelete != false) {
      output.WriteRawTag(40);
      output.WriteBool(IsDelete);
    }
    if (HasCanImport != false) {
      output.WriteRawTag(48);
      output.WriteBool(HasCanImport);
    }
    // Writes each History as tag 802, then its length, then its own encoding; an empty list writes
    // nothing.
    history_.WriteTo(ref output, _repeated_history_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Has to agree byte for byte with InternalWriteTo, since the result sizes length prefixes and
    // buffers. Each branch adds one tag byte plus the value's size. Example: CcCount = 300 and
    // CcName = "ab" give (1 + 2) + (1 + 1 + 2) = 7 bytes.
    int size = 0;
    if (CcCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CcCount);
    }
    if (CcName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(CcName);
    }
    if (CcPhoneNumber.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(CcPhoneNumber);
    }
    if (StateValue != global::SELLEVEXCallContact.Types.Control.StateValueOff) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) StateValue);
    }
    if (IsDelete != false) {
      // A bool is always a single varint byte, so a true flag costs exactly one tag byte plus one
      // value byte.
      size += 1 + 1;
    }
    if (HasCanImport != false) {
      size += 1 + 1;
    }
    // Counts, for each History entry, the two-byte tag, the length prefix and the entry's body.
    size += history_.CalculateSize(_repeated_history_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(SELLEVEXCallContact other) {
    // Merges another message into this one by proto3 rules: a non-default scalar in other
    // overwrites the value here, a default one leaves this field alone, and History entries are
    // appended. A merge therefore cannot reset a field to zero, empty or false; a null other is
    // ignored.
    if (other == null) {
      return;
    }
    if (other.CcCount != 0) {
      CcCount = other.CcCount;
    }
    if (other.CcName.Length != 0) {
      CcName = other.CcName;
    }
    if (other.CcPhoneNumber.Length != 0) {
      CcPhoneNumber = other.CcPhoneNumber;
    }
    if (other.StateValue != global::SELLEVEXCallContact.Types.Control.StateValueOff) {
      StateValue = other.StateValue;
    }
    if (other.IsDelete != false) {
      IsDelete = other.IsDelete;
    }
    if (other.HasCanImport != false) {
      HasCanImport = other.HasCanImport;
    }
    // Appends other's History entries after the existing ones with no de-duplication, so merging
    // the same source twice doubles them.
    history_.Add(other.history_);
    // Combines unknown fields from both sides; the result stays null when neither side has any.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Reads a whole message from the stream through InternalMergeFrom, merging into the current
    // contents rather than replacing them.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    // Reads tags until ReadTag returns 0, which marks the end of input or of the enclosing
    // length-limited message. Each known tag assigns its field, so when a tag appears twice the
    // later value wins.
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        // Listed first but taken only when no case matches, including a known field number
        // arriving with an unexpected wire type; MergeFieldFrom reads the field by the wire type
        // in the tag and keeps it.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // Values go through the property setters, so strings read here still pass the null check.
        case 8: {
          CcCount = input.ReadInt32();
          break;
        }
        case 18: {
          CcName = input.ReadString();
          break;
        }
        case 26: {
          CcPhoneNumber = input.ReadString();
          break;
        }
        case 32: {
          // The int read is cast straight to Control, so a number other than 0, 1 or -1 is kept as
          // it is rather than rejected.
          StateValue = (global::SELLEVEXCallContact.Types.Control) input.ReadEnum();
          break;
        }
        case 40: {
          IsDelete = input.ReadBool();
          break;
        }
        case 48: {
          HasCanImport = input.ReadBool();
          break;
        }
        // Tag 802 (field 100, length-delimited): each occurrence is parsed as one History entry
        // and appended, so entries build up rather than replace one another.
        case 802: {
          history_.AddEntriesFrom(ref input, _repeated_history_codec);
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the SELLEVEXCallContact message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static class Types {
    /// <summary>
    /// Nested message for one entry in the History list, with fields numbered 1 to 21. Its
    /// encoding, merging and equality follow the same default-skipping rules as the outer message.
    /// </summary>
    public sealed class History : pb::IMessage<History>, pb::IBufferMessage {
      private static readonly pb::MessageParser<History> _parser = new pb::MessageParser<History>(() => new History());
      /// <summary>
      /// Null until an unrecognised tag is read or merged in.
      /// </summary>
      private pb::UnknownFieldSet _unknownFields;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public static pb::MessageParser<History> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public static pbr::MessageDescriptor Descriptor {
        // History is the first nested type declared in SELLEVEXCallContact.
        get { return global::SELLEVEXCallContact.Descriptor.NestedTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public History() {
      }

      /// <summary>
      /// Copy constructor; every field is a value type or immutable (strings, ByteString, enum), so
      /// direct assignment gives a copy that does not change with the source.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public History(History other) : this() {
        hId_ = other.hId_;
        hName_ = other.hName_;
        hPhoneNumber_ = other.hPhoneNumber_;
        hDate_ = other.hDate_;
        hDateString_ = other.hDateString_;
        hTimeString_ = other.hTimeString_;
        hDateTimeString_ = other.hDateTimeString_;
        hType_ = other.hType_;
        hDuration_ = other.hDuration_;
        hFalgs_ = other.hFalgs_;
        hRead_ = other.hRead_;
        hAnswered_ = other.hAnswered_;
        hZoriginated_ = other.hZoriginated_;
        hZOpt_ = other.hZOpt_;
        hDisconnectedReason_ = other.hDisconnectedReason_;
        hCountryCode_ = other.hCountryCode_;
        hDateBytes_ = other.hDateBytes_;
        isDelete_ = other.isDelete_;
        stateValue_ = other.stateValue_;
        hasCanImport_ = other.hasCanImport_;
        hasVideo_ = other.hasVideo_;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public History Clone() {
        return new History(this);
      }

      /// <summary>Field number for the "HId" field.</summary>
      public const int HIdFieldNumber = 1;
      /// <summary>
      /// Field 1, tag 8, an int32 varint with default 0.
      /// </summary>
      private int hId_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public int HId {
        get { return hId_; }
        set {
          hId_ = value;
        }
      }

      /// <summary>Field number for the "HName" field.</summary>
      public const int HNameFieldNumber = 2;
      private string hName_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public string HName {
        get { return hName_; }
        set {
          hName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "HPhoneNumber" field.</summary>
      public const int HPhoneNumberFieldNumber = 3;
      private string hPhoneNumber_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public string HPhoneNumber {
        get { return hPhoneNumber_; }
        set {
          hPhoneNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "HDate" field.</summary>
      public const int HDateFieldNumber = 4;
      /// <summary>
      /// Field 4, a 64-bit varint with tag 32; large or negative values take up to ten bytes.
      /// </summary>
      private long hDate_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public long HDate {
        get { return hDate_; }
        set {
          hDate_ = value;
        }
      }

      /// <summary>Field number for the "HDateString" field.</summary>
      public const int HDateStringFieldNumber = 5;
      /// <summary>
      /// Field 5, tag 42 = 5 &lt;&lt; 3 | 2, a length-prefixed string.
      /// </summary>
      private string hDateString_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public string HDateString {
        get { return hDateString_; }
        set {
          hDateString_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "HTimeString" field.</summary>
      public const int HTimeStringFieldNumber = 6;
      private string hTimeString_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public string HTimeString {
        get { return hTimeString_; }
        set {
          hTimeString_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "HDateTimeString" field.</summary>
      public const int HDateTimeStringFieldNumber = 7;
      private string hDateTimeString_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public string HDateTimeString {
        get { return hDateTimeString_; }
        set {
          hDateTimeString_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "HType" field.</summary>
      public const int HTypeFieldNumber = 8;
      /// <summary>
      /// Field 8, tag 66 = 8 &lt;&lt; 3 | 2; the setter accepts any non-null string.
      /// </summary>
      private string hType_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public string HType {
        get { return hType_; }
        set {
          hType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "HDuration" field.</summary>
      public const int HDurationFieldNumber = 9;
      /// <summary>
      /// Field 9, tag 72, stored as a long like HDate.
      /// </summary>
      private long hDuration_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public long HDuration {
        get { return hDuration_; }
        set {
          hDuration_ = value;
        }
      }

      /// <summary>Field number for the "HFalgs" field.</summary>
      public const int HFalgsFieldNumber = 10;
      /// <summary>
      /// Field 10, tag 80. Fields 10 to 15 are int32 varints, and a negative value in any of them
      /// takes ten bytes on the wire.
      /// </summary>
      private int hFalgs_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public int HFalgs {
        get { return hFalgs_; }
        set {
          hFalgs_ = value;
        }
      }

      /// <summary>Field number for the "HRead" field.</summary>
      public const int HReadFieldNumber = 11;
      private int hRead_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public int HRead {
        get { return hRead_; }
        set {
          hRead_ = value;
        }
      }

      /// <summary>Field number for the "HAnswered" field.</summary>
      public const int HAnsweredFieldNumber = 12;
      private int hAnswered_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public int HAnswered {
        get { return hAnswered_; }
        set {
          hAnswered_ = value;
        }
      }

      /// <summary>Field number for the "HZoriginated" field.</summary>
      public const int HZoriginatedFieldNumber = 13;
      private int hZoriginated_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public int HZoriginated {
        get { return hZoriginated_; }
        set {
          hZoriginated_ = value;
        }
      }

      /// <summary>Field number for the "HZOpt" field.</summary>
      public const int HZOptFieldNumber = 14;
      private int hZOpt_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public int HZOpt {
        get { return hZOpt_; }
        set {
          hZOpt_ = value;
        }
      }

      /// <summary>Field number for the "HDisconnectedReason" field.</summary>
      public const int HDisconnectedReasonFieldNumber = 15;
      private int hDisconnectedReason_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public int HDisconnectedReason {
        get { return hDisconnectedReason_; }
        set {
          hDisconnectedReason_ = value;
        }
      }

      /// <summary>Field number for the "HCountryCode" field.</summary>
      public const int HCountryCodeFieldNumber = 16;
      /// <summary>
      /// Field 16 is the first whose tag needs two varint bytes: 16 &lt;&lt; 3 | 2 = 130, written
      /// as 130, 1 (low seven bits 2 with the continuation bit set, then 1). From here on each
      /// field costs two tag bytes in CalculateSize.
      /// </summary>
      private string hCountryCode_ = "";
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public string HCountryCode {
        get { return hCountryCode_; }
        set {
          hCountryCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "HDateBytes" field.</summary>
      public const int HDateBytesFieldNumber = 17;
      /// <summary>
      /// Byte payload, field 17 with tag 138; starts as ByteString.Empty, so Length checks never
      /// see null.
      /// </summary>
      private pb::ByteString hDateBytes_ = pb::ByteString.Empty;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public pb::ByteString HDateBytes {
        get { return hDateBytes_; }
        set {
          // Rejects null like the string setters; assign ByteString.Empty to clear the field.
          hDateBytes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
      }

      /// <summary>Field number for the "IsDelete" field.</summary>
      public const int IsDeleteFieldNumber = 18;
      /// <summary>
      /// Field 18, tag 144 = 18 &lt;&lt; 3 | 0, written as bytes 144, 1.
      /// </summary>
      private bool isDelete_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public bool IsDelete {
        get { return isDelete_; }
        set {
          isDelete_ = value;
        }
      }

      /// <summary>Field number for the "StateValue" field.</summary>
      public const int StateValueFieldNumber = 19;
      /// <summary>
      /// Uses History's own Control enum. It is a separate type from
      /// SELLEVEXCallContact.Types.Control with the same names and numbers, so a value has to be
      /// cast to move between the two levels.
      /// </summary>
      private global::SELLEVEXCallContact.Types.History.Types.Control stateValue_ = global::SELLEVEXCallContact.Types.History.Types.Control.StateValueOff;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public global::SELLEVEXCallContact.Types.History.Types.Control StateValue {
        get { return stateValue_; }
        set {
          stateValue_ = value;
        }
      }

      /// <summary>Field number for the "HasCanImport" field.</summary>
      public const int HasCanImportFieldNumber = 20;
      private bool hasCanImport_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public bool HasCanImport {
        get { return hasCanImport_; }
        set {
          hasCanImport_ = value;
        }
      }

      /// <summary>Field number for the "HasVideo" field.</summary>
      public const int HasVideoFieldNumber = 21;
      /// <summary>
      /// Field 21, tag 168, the highest field number in this message.
      /// </summary>
      private bool hasVideo_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public bool HasVideo {
        get { return hasVideo_; }
        set {
          hasVideo_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public override bool Equals(object other) {
        return Equals(other as History);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public bool Equals(History other) {
        // Compares all 21 fields and then the unknown-field sets; strings compare by value and
        // HDateBytes by content, through the operators those types define.
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        if (HId != other.HId) return false;
        if (HName != other.HName) return false;
        if (HPhoneNumber != other.HPhoneNumber) return false;
        if (HDate != other.HDate) return false;
        if (HDateString != other.HDateString) return false;
        if (HTimeString != other.HTimeString) return false;
        if (HDateTimeString != other.HDateTimeString) return false;
        if (HType != other.HType) return false;
        if (HDuration != other.HDuration) return false;
        if (HFalgs != other.HFalgs) return false;
        if (HRead != other.HRead) return false;
        if (HAnswered != other.HAnswered) return false;
        if (HZoriginated != other.HZoriginated) return false;
        if (HZOpt != other.HZOpt) return false;
        if (HDisconnectedReason != other.HDisconnectedReason) return false;
        if (HCountryCode != other.HCountryCode) return false;
        // ByteString's != compares contents, so two distinct ByteString instances holding the same
        // bytes count as equal here.
        if (HDateBytes != other.HDateBytes) return false;
        if (IsDelete != other.IsDelete) return false;
        if (StateValue != other.StateValue) return false;
        if (HasCanImport != other.HasCanImport) return false;
        if (HasVideo != other.HasVideo) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public override int GetHashCode() {
        // Same scheme as the outer GetHashCode: start at 1 and XOR in each non-default field, so
        // equal entries give equal hashes.
        int hash = 1;
        if (HId != 0) hash ^= HId.GetHashCode();
        if (HName.Length != 0) hash ^= HName.GetHashCode();
        if (HPhoneNumber.Length != 0) hash ^= HPhoneNumber.GetHashCode();
        if (HDate != 0L) hash ^= HDate.GetHashCode();
        if (HDateString.Length != 0) hash ^= HDateString.GetHashCode();
        if (HTimeString.Length != 0) hash ^= HTimeString.GetHashCode();
        if (HDateTimeString.Length != 0) hash ^= HDateTimeString.GetHashCode();
        if (HType.Length != 0) hash ^= HType.GetHashCode();
        if (HDuration != 0L) hash ^= HDuration.GetHashCode();
        if (HFalgs != 0) hash ^= HFalgs.GetHashCode();
        if (HRead != 0) hash ^= HRead.GetHashCode();
        if (HAnswered != 0) hash ^= HAnswered.GetHashCode();
        if (HZoriginated != 0) hash ^= HZoriginated.GetHashCode();
        if (HZOpt != 0) hash ^= HZOpt.GetHashCode();
        if (HDisconnectedReason != 0) hash ^= HDisconnectedReason.GetHashCode();
        if (HCountryCode.Length != 0) hash ^= HCountryCode.GetHashCode();
        if (HDateBytes.Length != 0) hash ^= HDateBytes.GetHashCode();
        if (IsDelete != false) hash ^= IsDelete.GetHashCode();
        if (StateValue != global::SELLEVEXCallContact.Types.History.Types.Control.StateValueOff) hash ^= StateValue.GetHashCode();
        if (HasCanImport != false) hash ^= HasCanImport.GetHashCode();
        if (HasVideo != false) hash ^= HasVideo.GetHashCode();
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
        // Writes fields 1 to 21 in order. Fields 1–15 use a one-byte tag; fields 16–21 use
        // two-byte tags passed to WriteRawTag as two arguments.
        if (HId != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(HId);
        }
        if (HName.Length != 0) {
          output.WriteRawTag(18);
          output.WriteString(HName);
        }
        if (HPhoneNumber.Length != 0) {
          output.WriteRawTag(26);
          output.WriteString(HPhoneNumber);
        }
        if (HDate != 0L) {
          output.WriteRawTag(32);
          // Written as an int64 varint; a negative HDate takes ten bytes.
          output.WriteInt64(HDate);
        }
        if (HDateString.Length != 0) {
          output.WriteRawTag(42);
          output.WriteString(HDateString);
        }
        if (HTimeString.Length != 0) {
          output.WriteRawTag(50);
          output.WriteString(HTimeString);
        }
        if (HDateTimeString.Length != 0) {
          output.WriteRawTag(58);
          output.WriteString(HDateTimeString);
        }
        if (HType.Length != 0) {
          output.WriteRawTag(66);
          output.WriteString(HType);
        }
        if (HDuration != 0L) {
          output.WriteRawTag(72);
          output.WriteInt64(HDuration);
        }
        if (HFalgs != 0) {
          output.WriteRawTag(80);
          output.WriteInt32(HFalgs);
        }
        if (HRead != 0) {
          output.WriteRawTag(88);
          output.WriteInt32(HRead);
        }
        if (HAnswered != 0) {
          output.WriteRawTag(96);
          output.WriteInt32(HAnswered);
        }
        if (HZoriginated != 0) {
          output.WriteRawTag(104);
          output.WriteInt32(HZoriginated);
        }
        if (HZOpt != 0) {
          output.WriteRawTag(112);
          output.WriteInt32(HZOpt);
        }
        if (HDisconnectedReason != 0) {
          output.WriteRawTag(120);
          output.WriteInt32(HDisconnectedReason);
        }
        if (HCountryCode.Length != 0) {
          // Two-byte form of tag 130 (field 16, wire type 2).
          output.WriteRawTag(130, 1);
          output.WriteString(HCountryCode);
        }
        if (HDateBytes.Length != 0) {
          output.WriteRawTag(138, 1);
          // Writes a length prefix followed by the raw bytes, unchanged.
          output.WriteBytes(HDateBytes);
        }
        if (IsDelete != false) {
          output.WriteRawTag(144, 1);
          output.WriteBool(IsDelete);
        }
        if (StateValue != global::SELLEVEXCallContact.Types.History.Types.Control.StateValueOff) {
          output.WriteRawTag(152, 1);
          // History's Control value cast to int; StateValueMixed (-1) is written as a ten-byte
          // varint.
          output.WriteEnum((int) StateValue);
        }
        if (HasCanImport != false) {
          output.WriteRawTag(160, 1);
          output.WriteBool(HasCanImport);
        }
        if (HasVideo != false) {
          output.WriteRawTag(168, 1);
          output.WriteBool(HasVideo);
        }
        if (_unknownFields != null) {
          _unknownFields.WriteTo(ref output);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public int CalculateSize() {
        // Mirrors InternalWriteTo: one tag byte for fields 1–15 and two for fields 16–21. Example:
        // HId = 5, HCountryCode = "ab" and HasVideo = true give (1 + 1) + (2 + 1 + 2) + (2 + 1) =
        // 10 bytes.
        int size = 0;
        if (HId != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(HId);
        }
        if (HName.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(HName);
        }
        if (HPhoneNumber.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(HPhoneNumber);
        }
        if (HDate != 0L) {
          size += 1 + pb::CodedOutputStream.ComputeInt64Size(HDate);
        }
        if (HDateString.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(HDateString);
        }
        if (HTimeString.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(HTimeString);
        }
        if (HDateTimeString.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(HDateTimeString);
        }
        if (HType.Length != 0) {
          size += 1 + pb::CodedOutputStream.ComputeStringSize(HType);
        }
        if (HDuration != 0L) {
          size += 1 + pb::CodedOutputStream.ComputeInt64Size(HDuration);
        }
        if (HFalgs != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(HFalgs);
        }
        if (HRead != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(HRead);
        }
        if (HAnswered != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(HAnswered);
        }
        if (HZoriginated != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(HZoriginated);
        }
        if (HZOpt != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(HZOpt);
        }
        if (HDisconnectedReason != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(HDisconnectedReason);
        }
        if (HCountryCode.Length != 0) {
          size += 2 + pb::CodedOutputStream.ComputeStringSize(HCountryCode);
        }
        if (HDateBytes.Length != 0) {
          size += 2 + pb::CodedOutputStream.ComputeBytesSize(HDateBytes);
        }
        if (IsDelete != false) {
          // Two tag bytes for field 18 plus one byte for the bool.
          size += 2 + 1;
        }
        if (StateValue != global::SELLEVEXCallContact.Types.History.Types.Control.StateValueOff) {
          size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) StateValue);
        }
        if (HasCanImport != false) {
          size += 2 + 1;
        }
        if (HasVideo != false) {
          size += 2 + 1;
        }
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public void MergeFrom(History other) {
        // Same overwrite-if-non-default rule as the outer MergeFrom. There is no list here, so
        // every field is either overwritten or left as it is; a null other is ignored.
        if (other == null) {
          return;
        }
        if (other.HId != 0) {
          HId = other.HId;
        }
        if (other.HName.Length != 0) {
          HName = other.HName;
        }
        if (other.HPhoneNumber.Length != 0) {
          HPhoneNumber = other.HPhoneNumber;
        }
        if (other.HDate != 0L) {
          HDate = other.HDate;
        }
        if (other.HDateString.Length != 0) {
          HDateString = other.HDateString;
        }
        if (other.HTimeString.Length != 0) {
          HTimeString = other.HTimeString;
        }
        if (other.HDateTimeString.Length != 0) {
          HDateTimeString = other.HDateTimeString;
        }
        if (other.HType.Length != 0) {
          HType = other.HType;
        }
        if (other.HDuration != 0L) {
          HDuration = other.HDuration;
        }
        if (other.HFalgs != 0) {
          HFalgs = other.HFalgs;
        }
        if (other.HRead != 0) {
          HRead = other.HRead;
        }
        if (other.HAnswered != 0) {
          HAnswered = other.HAnswered;
        }
        if (other.HZoriginated != 0) {
          HZoriginated = other.HZoriginated;
        }
        if (other.HZOpt != 0) {
          HZOpt = other.HZOpt;
        }
        if (other.HDisconnectedReason != 0) {
          HDisconnectedReason = other.HDisconnectedReason;
        }
        if (other.HCountryCode.Length != 0) {
          HCountryCode = other.HCountryCode;
        }
        if (other.HDateBytes.Length != 0) {
          HDateBytes = other.HDateBytes;
        }
        if (other.IsDelete != false) {
          IsDelete = other.IsDelete;
        }
        if (other.StateValue != global::SELLEVEXCallContact.Types.History.Types.Control.StateValueOff) {
          StateValue = other.StateValue;
        }
        if (other.HasCanImport != false) {
          HasCanImport = other.HasCanImport;
        }
        if (other.HasVideo != false) {
          HasVideo = other.HasVideo;
        }
        // Unknown fields from other are combined with this entry's; both may be null.
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public void MergeFrom(pb::CodedInputStream input) {
        // Merges stream contents into this entry; inside the outer message, History entries are
        // read through History.Parser and the field-100 codec instead.
        input.ReadRawMessage(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
        // Same loop as the outer message. The case labels are whole varint tag values, so 130
        // through 168 are the two-byte tags of fields 16–21, matching what InternalWriteTo emits.
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
            default:
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
              break;
            case 8: {
              HId = input.ReadInt32();
              break;
            }
            case 18: {
              HName = input.ReadString();
              break;
            }
            case 26: {
              HPhoneNumber = input.ReadString();
              break;
            }
            case 32: {
              HDate = input.ReadInt64();
              break;
            }
            case 42: {
              HDateString = input.ReadString();
              break;
            }
            case 50: {
              HTimeString = input.ReadString();
              break;
            }
            case 58: {
              HDateTimeString = input.ReadString();
              break;
            }
            case 66: {
              HType = input.ReadString();
              break;
            }
            case 72: {
              HDuration = input.ReadInt64();
              break;
            }
            case 80: {
              HFalgs = input.ReadInt32();
              break;
            }
            case 88: {
              HRead = input.ReadInt32();
              break;
            }
            case 96: {
              HAnswered = input.ReadInt32();
              break;
            }
            case 104: {
              HZoriginated = input.ReadInt32();
              break;
            }
            case 112: {
              HZOpt = input.ReadInt32();
              break;
            }
            case 120: {
              HDisconnectedReason = input.ReadInt32();
              break;
            }
            // Tag 130 = field 16, wire type 2; ReadTag has already combined the two bytes 130, 1
            // into this one value.
            case 130: {
              HCountryCode = input.ReadString();
              break;
            }
            case 138: {
              HDateBytes = input.ReadBytes();
              break;
            }
            // Tag 144, field 18 as a varint; any nonzero varint reads as true.
            case 144: {
              IsDelete = input.ReadBool();
              break;
            }
            case 152: {
              // Cast without range checks: any int is stored, including numbers other than Off, On
              // and Mixed, and is later written back unchanged.
              StateValue = (global::SELLEVEXCallContact.Types.History.Types.Control) input.ReadEnum();
              break;
            }
            case 160: {
              HasCanImport = input.ReadBool();
              break;
            }
            case 168: {
              HasVideo = input.ReadBool();
              break;
            }
          }
        }
      }

      #region Nested types
      /// <summary>Container for nested types declared in the History message type.</summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
      public static class Types {
        /// <summary>
        /// Three-state value for a single History entry. Off is 0 and so is the unwritten default;
        /// On is 1 and costs one byte; Mixed is -1 and costs ten bytes as a varint.
        /// </summary>
        public enum Control {
          [pbr::OriginalName("StateValueOff")] StateValueOff = 0,
          [pbr::OriginalName("StateValueOn")] StateValueOn = 1,
          [pbr::OriginalName("StateValueMixed")] StateValueMixed = -1,
        }

      }
      #endregion

    }

    /// <summary>
    /// Control type of the outer StateValue; same names and numbers as History's Control but a
    /// distinct type, so one cannot be assigned to the other without a cast.
    /// </summary>
    public enum Control {
      [pbr::OriginalName("StateValueOff")] StateValueOff = 0,
      [pbr::OriginalName("StateValueOn")] StateValueOn = 1,
      [pbr::OriginalName("StateValueMixed")] StateValueMixed = -1,
    }

  }
  #endregion

}

#endregion

#endregion Designer generated code
