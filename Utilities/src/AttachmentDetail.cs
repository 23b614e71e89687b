/*
 * Holds one attachment record (three int32 values, three strings and two int64 values) as a
 * protocol buffers message, and handles its copying, equality, hashing and binary encoding.
 * Writing starts at WriteTo, which passes the message to the stream, and the stream calls back
 * into InternalWriteTo. Parsing starts at Parser or MergeFrom(CodedInputStream), which call back
 * into InternalMergeFrom. CalculateSize must agree byte for byte with what InternalWriteTo emits,
 * because the runtime sizes buffers and length prefixes from it. Fields left at zero or the empty
 * string are never written, so they read back as defaults, and unrecognized input fields are kept
 * and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed partial class AttachmentDetail : pb::IMessage<AttachmentDetail>, pb::IBufferMessage {
  /// <summary>
  /// The shared parser builds each instance through the parameterless constructor and then merges
  /// the input into it.
  /// </summary>
  private static readonly pb::MessageParser<AttachmentDetail> _parser = new pb::MessageParser<AttachmentDetail>(() => new AttachmentDetail());
  /// <summary>
  /// Holds fields read from the wire that InternalMergeFrom did not recognize. It stays null until
  /// such a field arrives, and the writing, sizing, hashing and merging code checks for null before
  /// using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<AttachmentDetail> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
      // Index 16 picks this message's entry from the SELLEVEXDeviceReflection file descriptor's
      // message list. It must match that list's order, or reflection and JSON formatting will
      // describe the wrong type.
      get { return global::SELLEVEXDeviceReflection.Descriptor.MessageTypes[16]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AttachmentDetail() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AttachmentDetail(AttachmentDetail other) : this() {
    // Every field is a value type or an immutable string, so plain assignment gives an independent
    // copy. Only the unknown field set is cloned, so the two messages do not share it.
    adId_ = other.adId_;
    adRowID_ = other.adRowID_;
    adType_ = other.adType_;
    adName_ = other.adName_;
    adFilePath_ = other.adFilePath_;
    adDate_ = other.adDate_;
    adSize_ = other.adSize_;
    adPath_ = other.adPath_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public AttachmentDetail Clone() {
    return new AttachmentDetail(this);
  }

  /// <summary>Field number for the "ad_id" field.</summary>
  public const int AdIdFieldNumber = 1;
  private int adId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int AdId {
    get { return adId_; }
    set {
      adId_ = value;
    }
  }

  /// <summary>Field number for the "ad_rowID" field.</summary>
  public const int AdRowIDFieldNumber = 2;
  private int adRowID_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int AdRowID {
    get { return adRowID_; }
    set {
      adRowID_ = value;
    }
  }

  /// <summary>Field number for the "ad_type" field.</summary>
  public const int AdTypeFieldNumber = 3;
  private int adType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int AdType {
    get { return adType_; }
    set {
      adType_ = value;
    }
  }

  /// <summary>Field number for the "ad_name" field.</summary>
  public const int AdNameFieldNumber = 4;
  /// <summary>
  /// String fields start as "" rather than null and their setters reject null, so the Length checks
  /// in hashing, writing and sizing never see a null.
  /// </summary>
  private string adName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string AdName {
    get { return adName_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so clearing the field means assigning
      // "".
      adName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ad_filePath" field.</summary>
  public const int AdFilePathFieldNumber = 5;
  private string adFilePath_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string AdFilePath {
    get { return adFilePath_; }
    set {
      adFilePath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ad_date" field.</summary>
  public const int AdDateFieldNumber = 6;
  private long adDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public long AdDate {
    get { return adDate_; }
    set {
      adDate_ = value;
    }
  }

  /// <summary>Field number for the "ad_size" field.</summary>
  public const int AdSizeFieldNumber = 7;
  private long adSize_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public long AdSize {
    get { return adSize_; }
    set {
      adSize_ = value;
    }
  }

  /// <summary>Field number for the "ad_path" field.</summary>
  public const int AdPathFieldNumber = 8;
  private string adPath_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string AdPath {
    get { return adPath_; }
    set {
      adPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as AttachmentDetail);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(AttachmentDetail other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares each field in turn, with strings compared by ordinal value, and then the unknown
    // fields. Two messages parsed from the same bytes therefore compare equal.
    if (AdId != other.AdId) return false;
    if (AdRowID != other.AdRowID) return false;
    if (AdType != other.AdType) return false;
    if (AdName != other.AdName) return false;
    if (AdFilePath != other.AdFilePath) return false;
    if (AdDate != other.AdDate) return false;
    if (AdSize != other.AdSize) return false;
    if (AdPath != other.AdPath) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // Fields at their default are skipped, so a field set to zero hashes the same as one never
    // set. This keeps hashing consistent with Equals.
    if (AdId != 0) hash ^= AdId.GetHashCode();
    if (AdRowID != 0) hash ^= AdRowID.GetHashCode();
    if (AdType != 0) hash ^= AdType.GetHashCode();
    if (AdName.Length != 0) hash ^= AdName.GetHashCode();
    if (AdFilePath.Length != 0) hash ^= AdFilePath.GetHashCode();
    if (AdDate != 0L) hash ^= AdDate.GetHashCode();
    if (AdSize != 0L) hash ^= AdSize.GetHashCode();
    if (AdPath.Length != 0) hash ^= AdPath.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage calls back into InternalWriteTo through the IBufferMessage interface.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each tag packs (field number << 3) | wire type. AdId is field 1 with varint type 0, giving
    // 8. AdName is field 4 with length-delimited type 2, giving 4 << 3 | 2 = 34.
    if (AdId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(AdId);
    }
    if (AdRowID != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(AdRowID);
    }
    if (AdType != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(AdType);
    }
    if (AdName.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(AdName);
    }
    if (AdFilePath.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(AdFilePath);
    }
    // AdDate and AdSize are plain int64 varints, so a negative value takes ten bytes.
    if (AdDate != 0L) {
      output.WriteRawTag(48);
      output.WriteInt64(AdDate);
    }
    if (AdSize != 0L) {
      output.WriteRawTag(56);
      output.WriteInt64(AdSize);
    }
    if (AdPath.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(AdPath);
    }
    // Unknown fields go after all known ones, so fields this class cannot read survive a
    // parse-and-write round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Each present field adds one tag byte (every tag here is below 128) plus its encoded value.
    // For example, AdId = 300 adds 1 + 2 = 3 bytes, and AdName = "abc" adds 1 + (1 length byte +
    // 3) = 5.
    int size = 0;
    if (AdId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdId);
    }
    if (AdRowID != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdRowID);
    }
    if (AdType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdType);
    }
    if (AdName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AdName);
    }
    if (AdFilePath.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AdFilePath);
    }
    if (AdDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(AdDate);
    }
    if (AdSize != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(AdSize);
    }
    if (AdPath.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AdPath);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(AttachmentDetail other) {
    // A null source leaves this message unchanged instead of throwing.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so a merge can never reset a field to zero or empty. To
    // clear a field, assign it directly.
    if (other.AdId != 0) {
      AdId = other.AdId;
    }
    if (other.AdRowID != 0) {
      AdRowID = other.AdRowID;
    }
    if (other.AdType != 0) {
      AdType = other.AdType;
    }
    if (other.AdName.Length != 0) {
      AdName = other.AdName;
    }
    if (other.AdFilePath.Length != 0) {
      AdFilePath = other.AdFilePath;
    }
    if (other.AdDate != 0L) {
      AdDate = other.AdDate;
    }
    if (other.AdSize != 0L) {
      AdSize = other.AdSize;
    }
    if (other.AdPath.Length != 0) {
      AdPath = other.AdPath;
    }
    // The two unknown field sets are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage calls back into InternalMergeFrom, so only fields present in the input
    // overwrite current values.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of this message's length-limited section, which
    // ends the loop. If a field appears twice in the input, the later value wins.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        // Any unlisted tag is stored in _unknownFields instead of being dropped. This includes a
        // known field number arriving with a different wire type.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          AdId = input.ReadInt32();
          break;
        }
        case 16: {
          AdRowID = input.ReadInt32();
          break;
        }
        case 24: {
          AdType = input.ReadInt32();
          break;
        }
        case 34: {
          AdName = input.ReadString();
          break;
        }
        case 42: {
          AdFilePath = input.ReadString();
          break;
        }
        case 48: {
          AdDate = input.ReadInt64();
          break;
        }
        case 56: {
          AdSize = input.ReadInt64();
          break;
        }
        case 66: {
          AdPath = input.ReadString();
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
