/*
 * Holds one bookmark entry as a protocol buffers message: a name, a folder flag, a URL, a
 * raw-bytes parent, an int64 position and two string identifiers. It handles copying, equality,
 * hashing and binary encoding. Output flows from WriteTo through the stream into InternalWriteTo,
 * and input flows from Parser or MergeFrom(CodedInputStream) into InternalMergeFrom. CalculateSize
 * must match the written byte count exactly. Fields at their defaults (empty string, empty bytes,
 * false, zero) are left out when writing and are skipped by merging and hashing, while
 * unrecognized input fields are kept and written back after the known ones.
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
public sealed partial class SELLEVEXBookmark : pb::IMessage<SELLEVEXBookmark>, pb::IBufferMessage {
  /// <summary>
  /// The shared parser creates each instance through the parameterless constructor before merging
  /// input into it.
  /// </summary>
  private static readonly pb::MessageParser<SELLEVEXBookmark> _parser = new pb::MessageParser<SELLEVEXBookmark>(() => new SELLEVEXBookmark());
  /// <summary>
  /// Collects fields InternalMergeFrom did not recognize. It stays null until one arrives, so every
  /// user of it checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<SELLEVEXBookmark> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
      // Index 17 selects this message in the SELLEVEXDeviceReflection descriptor's message list
      // and must track that list's order.
      get { return global::SELLEVEXDeviceReflection.Descriptor.MessageTypes[17]; }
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
  public SELLEVEXBookmark() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXBookmark(SELLEVEXBookmark other) : this() {
    // Strings and ByteString are immutable, so assigning the references gives an independent copy.
    // Only the unknown field set needs cloning.
    name_ = other.name_;
    isFolder_ = other.isFolder_;
    url_ = other.url_;
    parent_ = other.parent_;
    position_ = other.position_;
    bookMarksId_ = other.bookMarksId_;
    uuid_ = other.uuid_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public SELLEVEXBookmark Clone() {
    return new SELLEVEXBookmark(this);
  }

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 1;
  private string name_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Name {
    get { return name_; }
    set {
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "isFolder" field.</summary>
  public const int IsFolderFieldNumber = 2;
  private bool isFolder_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool IsFolder {
    get { return isFolder_; }
    set {
      isFolder_ = value;
    }
  }

  /// <summary>Field number for the "url" field.</summary>
  public const int UrlFieldNumber = 3;
  private string url_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Url {
    get { return url_; }
    set {
      url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "parent" field.</summary>
  public const int ParentFieldNumber = 4;
  /// <summary>
  /// Parent holds raw bytes, not text. It starts as ByteString.Empty and the setter refuses null,
  /// so reading Parent.Length is always valid.
  /// </summary>
  private pb::ByteString parent_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pb::ByteString Parent {
    get { return parent_; }
    set {
      parent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "position" field.</summary>
  public const int PositionFieldNumber = 5;
  private long position_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public long Position {
    get { return position_; }
    set {
      position_ = value;
    }
  }

  /// <summary>Field number for the "BookMarksId" field.</summary>
  public const int BookMarksIdFieldNumber = 6;
  private string bookMarksId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string BookMarksId {
    get { return bookMarksId_; }
    set {
      bookMarksId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "uuid" field.</summary>
  public const int UuidFieldNumber = 7;
  private string uuid_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Uuid {
    get { return uuid_; }
    set {
      uuid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as SELLEVEXBookmark);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(SELLEVEXBookmark other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Name != other.Name) return false;
    if (IsFolder != other.IsFolder) return false;
    if (Url != other.Url) return false;
    // ByteString's != compares contents, so two parents holding the same bytes count as equal even
    // when they are different objects.
    if (Parent != other.Parent) return false;
    if (Position != other.Position) return false;
    if (BookMarksId != other.BookMarksId) return false;
    if (Uuid != other.Uuid) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    // IsFolder only changes the hash when true, which matches writing, where false is never
    // emitted.
    if (IsFolder != false) hash ^= IsFolder.GetHashCode();
    if (Url.Length != 0) hash ^= Url.GetHashCode();
    if (Parent.Length != 0) hash ^= Parent.GetHashCode();
    if (Position != 0L) hash ^= Position.GetHashCode();
    if (BookMarksId.Length != 0) hash ^= BookMarksId.GetHashCode();
    if (Uuid.Length != 0) hash ^= Uuid.GetHashCode();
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
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (Name.Length != 0) {
      // Tags follow (field number << 3) | wire type. Name is field 1, length-delimited, giving 1
      // << 3 | 2 = 10. IsFolder is field 2 as a varint, giving 16. Parent is field 4 as bytes,
      // giving 34.
      output.WriteRawTag(10);
      output.WriteString(Name);
    }
    // IsFolder is written only when true, so a reader cannot tell false from absent.
    if (IsFolder != false) {
      output.WriteRawTag(16);
      output.WriteBool(IsFolder);
    }
    if (Url.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(Url);
    }
    if (Parent.Length != 0) {
      output.WriteRawTag(34);
      // WriteBytes emits a length prefix followed by the bytes unchanged, with no text encoding.
      output.WriteBytes(Parent);
    }
    if (Position != 0L) {
      output.WriteRawTag(40);
      output.WriteInt64(Position);
    }
    if (BookMarksId.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(BookMarksId);
    }
    if (Uuid.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(Uuid);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (Name.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (IsFolder != false) {
      // A true bool always encodes as one tag byte plus one varint byte holding 1, so its size is
      // the constant 2.
      size += 1 + 1;
    }
    if (Url.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Url);
    }
    if (Parent.Length != 0) {
      // ComputeBytesSize counts the length prefix plus the bytes. For example, a 20-byte parent
      // adds 1 + (1 + 20) = 22.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(Parent);
    }
    if (Position != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Position);
    }
    if (BookMarksId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(BookMarksId);
    }
    if (Uuid.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Uuid);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(SELLEVEXBookmark other) {
    // A null source is ignored rather than causing an exception.
    if (other == null) {
      return;
    }
    // Only non-default values are copied over. As a result, a merge can set IsFolder to true but
    // never back to false, and it cannot empty a string or Parent.
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.IsFolder != false) {
      IsFolder = other.IsFolder;
    }
    if (other.Url.Length != 0) {
      Url = other.Url;
    }
    if (other.Parent.Length != 0) {
      Parent = other.Parent;
    }
    if (other.Position != 0L) {
      Position = other.Position;
    }
    if (other.BookMarksId.Length != 0) {
      BookMarksId = other.BookMarksId;
    }
    if (other.Uuid.Length != 0) {
      Uuid = other.Uuid;
    }
    // Unknown fields from both messages are combined instead of one set replacing the other.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage calls back into InternalMergeFrom, so fields missing from the input keep
    // their current values.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // A zero tag marks the end of the input or of this message's section and stops the loop. If a
    // field is repeated, the last value read wins.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        // Unlisted tags are kept in _unknownFields, including a known field number sent with an
        // unexpected wire type.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          Name = input.ReadString();
          break;
        }
        case 16: {
          IsFolder = input.ReadBool();
          break;
        }
        case 26: {
          Url = input.ReadString();
          break;
        }
        case 34: {
          // ReadBytes returns the raw length-delimited payload as a ByteString, without decoding
          // it as text.
          Parent = input.ReadBytes();
          break;
        }
        case 40: {
          Position = input.ReadInt64();
          break;
        }
        case 50: {
          BookMarksId = input.ReadString();
          break;
        }
        case 58: {
          Uuid = input.ReadString();
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
