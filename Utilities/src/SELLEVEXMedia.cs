/*
 * Defines a media record message for the Google.Protobuf runtime, with thirty integer, string,
 * bytes, bool and enum fields, each backed by a field number, a private field and a property.
 * Parsing goes through the static Parser or MergeFrom(CodedInputStream), both of which reach
 * InternalMergeFrom; it reads tags until the input ends and stores any tag it does not recognise
 * in _unknownFields. Writing goes through WriteTo into InternalWriteTo, and CalculateSize returns
 * the exact byte count of that same output. Writing, sizing, hashing and object merging all skip a
 * field that holds its default (0, false, an empty string or empty bytes), so such a field cannot
 * be told apart from an unset one. _unknownFields is the only state beyond the declared fields,
 * and cloning, equality, hashing, merging and writing all carry it along.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Implementing IBufferMessage lets the library's span-based reader and writer call
/// InternalMergeFrom and InternalWriteTo directly, instead of going through the stream overloads.
/// </summary>
public sealed class SELLEVEXMedia : pb::IMessage<SELLEVEXMedia>, System.IEquatable<SELLEVEXMedia>, pb::IDeepCloneable<SELLEVEXMedia>, pb::IBufferMessage {
  /// <summary>
  /// Shared parser whose factory builds a new empty instance for each parse; the library then
  /// merges the input into that instance.
  /// </summary>
  private static readonly pb::MessageParser<SELLEVEXMedia> _parser = new pb::MessageParser<SELLEVEXMedia>(() => new SELLEVEXMedia());
  /// <summary>
  /// Holds fields read from the wire whose tag matched no case in InternalMergeFrom. It stays null
  /// until the first such field arrives, and every method that uses it either checks for null or
  /// passes the null along to a library helper.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// Static entry point for ParseFrom and related calls; each parse yields a fresh instance rather
  /// than reusing one.
  /// </summary>
  public static pb::MessageParser<SELLEVEXMedia> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Looked up by position: the index ties this class to entry 4 in the message list of the
    // containing file descriptor, which reflection and the JSON formatter use.
    get { return global::SELLEVEXDeviceReflection.Descriptor.MessageTypes[4]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }
  public SELLEVEXMedia() {
  }

  /// <summary>
  /// Copy constructor used by Clone. Strings and ByteString values are immutable, so sharing their
  /// references already gives an independent copy. Only the unknown field set needs an explicit
  /// clone.
  /// </summary>
  public SELLEVEXMedia(SELLEVEXMedia other) : this() {
    mId_ = other.mId_;
    mAlbumId_ = other.mAlbumId_;
    type_ = other.type_;
    mParent_ = other.mParent_;
    mName_ = other.mName_;
    mNameNoExe_ = other.mNameNoExe_;
    mSinger_ = other.mSinger_;
    mAlbum_ = other.mAlbum_;
    mGenre_ = other.mGenre_;
    mBucketName_ = other.mBucketName_;
    mUrl_ = other.mUrl_;
    mDownloadUrl_ = other.mDownloadUrl_;
    mThumbnailUrl_ = other.mThumbnailUrl_;
    mSize_ = other.mSize_;
    mCreateTime_ = other.mCreateTime_;
    mModifiedTime_ = other.mModifiedTime_;
    mDuration_ = other.mDuration_;
    mData_ = other.mData_;
    mPath_ = other.mPath_;
    mBitRate_ = other.mBitRate_;
    mSampleRate_ = other.mSampleRate_;
    mChannels_ = other.mChannels_;
    mArtwork_ = other.mArtwork_;
    mTrackChannels_ = other.mTrackChannels_;
    mYear_ = other.mYear_;
    isDelete_ = other.isDelete_;
    stateValue_ = other.stateValue_;
    hasCanImport_ = other.hasCanImport_;
    mWidth_ = other.mWidth_;
    mHeight_ = other.mHeight_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Returns a deep copy through the copy constructor, so later changes to the clone never reach
  /// this instance.
  /// </summary>
  public SELLEVEXMedia Clone() {
    return new SELLEVEXMedia(this);
  }

  public static class Types {
    /// <summary>
    /// StateValueMixed is negative, and a negative enum goes on the wire as a sign-extended
    /// ten-byte varint; CalculateSize accounts for this through ComputeEnumSize.
    /// </summary>
    public enum Control {
      [pbr::OriginalName("StateValueOff")] StateValueOff = 0,
      [pbr::OriginalName("StateValueOn")] StateValueOn = 1,
      [pbr::OriginalName("StateValueMixed")] StateValueMixed = -1,
    }

    /// <summary>
    /// The numbers are not consecutive. Parsing casts whatever integer it reads into this enum, so
    /// a value missing from this list is kept as a raw number and written back unchanged. UnKnown
    /// is 0, the default, so it is never written.
    /// </summary>
    public enum MediaType {
      [pbr::OriginalName("UnKnown")] UnKnown = 0,
      [pbr::OriginalName("Audio")] Audio = 1,
      [pbr::OriginalName("Video")] Video = 2,
      [pbr::OriginalName("Podcast")] Podcast = 4,
      [pbr::OriginalName("VideoPodcast")] VideoPodcast = 6,
      [pbr::OriginalName("Audiobook")] Audiobook = 8,
      [pbr::OriginalName("MusicVideo")] MusicVideo = 32,
      [pbr::OriginalName("TVShow")] Tvshow = 64,
      [pbr::OriginalName("TVAndMusic")] TvandMusic = 96,
      [pbr::OriginalName("Ringtone")] Ringtone = 16384,
      [pbr::OriginalName("VoiceMemo")] VoiceMemo = 296,
      [pbr::OriginalName("iTunesUGroup")] ITunesUgroup = 2097152,
      [pbr::OriginalName("iTunesU")] ITunesU = 2097153,
      [pbr::OriginalName("iTunesUVideo")] ITunesUvideo = 2097154,
      [pbr::OriginalName("Video_New")] VideoNew = 100,
      [pbr::OriginalName("HomeVideo")] HomeVideo = 1024,
    }
  }

  #region Fields
  public const int MIdFieldNumber = 1;
  private long mId_;
  /// <summary>
  /// Plain long with no range check; a value of 0 counts as unset on the wire.
  /// </summary>
  public long MId {
    get { return mId_; }
    set {
      mId_ = value;
    }
  }

  public const int MAlbumIdFieldNumber = 2;
  private long mAlbumId_;
  public long MAlbumId {
    get { return mAlbumId_; }
    set {
      mAlbumId_ = value;
    }
  }

  public const int TypeFieldNumber = 3;
  /// <summary>
  /// Defaults to 0, which is UnKnown, and serialization treats that value as absent.
  /// </summary>
  private global::SELLEVEXMedia.Types.MediaType type_ = 0;
  public global::SELLEVEXMedia.Types.MediaType Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  public const int MParentFieldNumber = 4;
  private string mParent_ = "";
  public string MParent {
    get { return mParent_; }
    set {
      // String and bytes setters reject null with an ArgumentNullException. Every string field is
      // therefore at least empty, and the Length checks elsewhere never meet null.
      mParent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MNameFieldNumber = 5;
  private string mName_ = "";
  public string MName {
    get { return mName_; }
    set {
      mName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MNameNoExeFieldNumber = 6;
  private string mNameNoExe_ = "";
  public string MNameNoExe {
    get { return mNameNoExe_; }
    set {
      mNameNoExe_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MSingerFieldNumber = 7;
  private string mSinger_ = "";
  public string MSinger {
    get { return mSinger_; }
    set {
      mSinger_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MAlbumFieldNumber = 8;
  private string mAlbum_ = "";
  public string MAlbum {
    get { return mAlbum_; }
    set {
      mAlbum_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MGenreFieldNumber = 9;
  private string mGenre_ = "";
  public string MGenre {
    get { return mGenre_; }
    set {
      mGenre_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MBucketNameFieldNumber = 10;
  private string mBucketName_ = "";
  public string MBucketName {
    get { return mBucketName_; }
    set {
      mBucketName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MUrlFieldNumber = 11;
  private string mUrl_ = "";
  public string MUrl {
    get { return mUrl_; }
    set {
      mUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MDownloadUrlFieldNumber = 12;
  private string mDownloadUrl_ = "";
  public string MDownloadUrl {
    get { return mDownloadUrl_; }
    set {
      mDownloadUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MThumbnailUrlFieldNumber = 13;
  private string mThumbnailUrl_ = "";
  public string MThumbnailUrl {
    get { return mThumbnailUrl_; }
    set {
      mThumbnailUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MSizeFieldNumber = 14;
  private long mSize_;
  public long MSize {
    get { return mSize_; }
    set {
      mSize_ = value;
    }
  }

  public const int MCreateTimeFieldNumber = 15;
  private long mCreateTime_;
  public long MCreateTime {
    get { return mCreateTime_; }
    set {
      mCreateTime_ = value;
    }
  }

  public const int MModifiedTimeFieldNumber = 16;
  private long mModifiedTime_;
  public long MModifiedTime {
    get { return mModifiedTime_; }
    set {
      mModifiedTime_ = value;
    }
  }

  public const int MDurationFieldNumber = 17;
  private long mDuration_;
  public long MDuration {
    get { return mDuration_; }
    set {
      mDuration_ = value;
    }
  }

  public const int MDataFieldNumber = 18;
  /// <summary>
  /// Defaults to the shared empty ByteString rather than null, so MData.Length is always safe to
  /// read.
  /// </summary>
  private pb::ByteString mData_ = pb::ByteString.Empty;
  public pb::ByteString MData {
    get { return mData_; }
    set {
      mData_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MPathFieldNumber = 19;
  private string mPath_ = "";
  public string MPath {
    get { return mPath_; }
    set {
      mPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MBitRateFieldNumber = 20;
  private int mBitRate_;
  public int MBitRate {
    get { return mBitRate_; }
    set {
      mBitRate_ = value;
    }
  }

  public const int MSampleRateFieldNumber = 21;
  private int mSampleRate_;
  public int MSampleRate {
    get { return mSampleRate_; }
    set {
      mSampleRate_ = value;
    }
  }

  public const int MChannelsFieldNumber = 22;
  private int mChannels_;
  public int MChannels {
    get { return mChannels_; }
    set {
      mChannels_ = value;
    }
  }

  public const int MArtworkFieldNumber = 23;
  private pb::ByteString mArtwork_ = pb::ByteString.Empty;
  public pb::ByteString MArtwork {
    get { return mArtwork_; }
    set {
      mArtwork_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int MTrackChannelsFieldNumber = 24;
  private int mTrackChannels_;
  public int MTrackChannels {
    get { return mTrackChannels_; }
    set {
      mTrackChannels_ = value;
    }
  }

  public const int MYearFieldNumber = 25;
  private int mYear_;
  public int MYear {
    get { return mYear_; }
    set {
      mYear_ = value;
    }
  }

  public const int IsDeleteFieldNumber = 26;
  private bool isDelete_;
  public bool IsDelete {
    get { return isDelete_; }
    set {
      isDelete_ = value;
    }
  }

  public const int StateValueFieldNumber = 27;
  /// <summary>
  /// The default 0 is StateValueOff, so Off is never written to the wire and reads back as the
  /// default.
  /// </summary>
  private global::SELLEVEXMedia.Types.Control stateValue_ = 0;
  public global::SELLEVEXMedia.Types.Control StateValue {
    get { return stateValue_; }
    set {
      stateValue_ = value;
    }
  }

  public const int HasCanImportFieldNumber = 28;
  private bool hasCanImport_;
  public bool HasCanImport {
    get { return hasCanImport_; }
    set {
      hasCanImport_ = value;
    }
  }

  public const int MWidthFieldNumber = 29;
  private int mWidth_;
  public int MWidth {
    get { return mWidth_; }
    set {
      mWidth_ = value;
    }
  }

  public const int MHeightFieldNumber = 30;
  private int mHeight_;
  public int MHeight {
    get { return mHeight_; }
    set {
      mHeight_ = value;
    }
  }

  #endregion

  #region Methods
  /// <summary>
  /// Any object that is not this message type becomes null through the as cast and compares
  /// unequal.
  /// </summary>
  public override bool Equals(object other) {
    return Equals(other as SELLEVEXMedia);
  }

  public bool Equals(SELLEVEXMedia other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared one at a time in field-number order, and the first difference returns
    // false.
    if (MId != other.MId) return false;
    if (MAlbumId != other.MAlbumId) return false;
    if (Type != other.Type) return false;
    if (MParent != other.MParent) return false;
    if (MName != other.MName) return false;
    if (MNameNoExe != other.MNameNoExe) return false;
    if (MSinger != other.MSinger) return false;
    if (MAlbum != other.MAlbum) return false;
    if (MGenre != other.MGenre) return false;
    if (MBucketName != other.MBucketName) return false;
    if (MUrl != other.MUrl) return false;
    if (MDownloadUrl != other.MDownloadUrl) return false;
    if (MThumbnailUrl != other.MThumbnailUrl) return false;
    if (MSize != other.MSize) return false;
    if (MCreateTime != other.MCreateTime) return false;
    if (MModifiedTime != other.MModifiedTime) return false;
    if (MDuration != other.MDuration) return false;
    // ByteString overloads the equality operator to compare contents, so two distinct instances
    // holding the same bytes count as equal here.
    if (MData != other.MData) return false;
    if (MPath != other.MPath) return false;
    if (MBitRate != other.MBitRate) return false;
    if (MSampleRate != other.MSampleRate) return false;
    if (MChannels != other.MChannels) return false;
    if (MArtwork != other.MArtwork) return false;
    if (MTrackChannels != other.MTrackChannels) return false;
    if (MYear != other.MYear) return false;
    if (IsDelete != other.IsDelete) return false;
    if (StateValue != other.StateValue) return false;
    if (HasCanImport != other.HasCanImport) return false;
    if (MWidth != other.MWidth) return false;
    if (MHeight != other.MHeight) return false;
    // Unknown fields take part in equality: two messages with identical declared fields still
    // differ if only one kept an unrecognised field from parsing. When both sets are null, the
    // messages count as equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each non-default field only. A message with every field
    // at its default and no unknown fields therefore hashes to 1. Equal messages always give equal
    // hashes, because a skipped field holds the same default on both sides.
    int hash = 1;
    if (MId != 0L) hash ^= MId.GetHashCode();
    if (MAlbumId != 0L) hash ^= MAlbumId.GetHashCode();
    if (Type != 0) hash ^= Type.GetHashCode();
    if (MParent.Length != 0) hash ^= MParent.GetHashCode();
    if (MName.Length != 0) hash ^= MName.GetHashCode();
    if (MNameNoExe.Length != 0) hash ^= MNameNoExe.GetHashCode();
    if (MSinger.Length != 0) hash ^= MSinger.GetHashCode();
    if (MAlbum.Length != 0) hash ^= MAlbum.GetHashCode();
    if (MGenre.Length != 0) hash ^= MGenre.GetHashCode();
    if (MBucketName.Length != 0) hash ^= MBucketName.GetHashCode();
    if (MUrl.Length != 0) hash ^= MUrl.GetHashCode();
    if (MDownloadUrl.Length != 0) hash ^= MDownloadUrl.GetHashCode();
    if (MThumbnailUrl.Length != 0) hash ^= MThumbnailUrl.GetHashCode();
    if (MSize != 0L) hash ^= MSize.GetHashCode();
    if (MCreateTime != 0L) hash ^= MCreateTime.GetHashCode();
    if (MModifiedTime != 0L) hash ^= MModifiedTime.GetHashCode();
    if (MDuration != 0L) hash ^= MDuration.GetHashCode();
    if (MData.Length != 0) hash ^= MData.GetHashCode();
    if (MPath.Length != 0) hash ^= MPath.GetHashCode();
    if (MBitRate != 0) hash ^= MBitRate.GetHashCode();
    if (MSampleRate != 0) hash ^= MSampleRate.GetHashCode();
    if (MChannels != 0) hash ^= MChannels.GetHashCode();
    if (MArtwork.Length != 0) hash ^= MArtwork.GetHashCode();
    if (MTrackChannels != 0) hash ^= MTrackChannels.GetHashCode();
    if (MYear != 0) hash ^= MYear.GetHashCode();
    if (IsDelete != false) hash ^= IsDelete.GetHashCode();
    if (StateValue != 0) hash ^= StateValue.GetHashCode();
    if (HasCanImport != false) hash ^= HasCanImport.GetHashCode();
    if (MWidth != 0) hash ^= MWidth.GetHashCode();
    if (MHeight != 0) hash ^= MHeight.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    // Produces a JSON rendering for debugging through the library's diagnostic formatter.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage passes this instance to InternalWriteTo through the IBufferMessage path.
    output.WriteRawMessage(this);
  }
  /// <summary>
  /// Writes fields in ascending field-number order, each as a precomputed tag followed by its
  /// value, and skips fields at their defaults. The bytes written here must match the count that
  /// CalculateSize reports.
  /// </summary>
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (MId != 0L) {
      // A tag is the field number shifted left three bits, plus the wire type. Field 1 with varint
      // type 0 gives 8; field 4 as a length-delimited string gives 4*8+2 = 34.
      output.WriteRawTag(8);
      output.WriteInt64(MId);
    }
    if (MAlbumId != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(MAlbumId);
    }
    // An enum of 0 is the default and is omitted; any other value, including a negative one, is
    // written as an int32 varint.
    if (Type != 0) {
      output.WriteRawTag(24);
      output.WriteEnum((int) Type);
    }
    if (MParent.Length != 0) {
      // Strings are written as UTF-8 with a length prefix, and only when they are non-empty.
      output.WriteRawTag(34);
      output.WriteString(MParent);
    }
    if (MName.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(MName);
    }
    if (MNameNoExe.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(MNameNoExe);
    }
    if (MSinger.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(MSinger);
    }
    if (MAlbum.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(MAlbum);
    }
    if (MGenre.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(MGenre);
    }
    if (MBucketName.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(MBucketName);
    }
    if (MUrl.Length != 0) {
      output.WriteRawTag(90);
      output.WriteString(MUrl);
    }
    if (MDownloadUrl.Length != 0) {
      output.WriteRawTag(98);
      output.WriteString(MDownloadUrl);
    }
    if (MThumbnailUrl.Length != 0) {
      output.WriteRawTag(106);
      output.WriteString(MThumbnailUrl);
    }
    if (MSize != 0L) {
      output.WriteRawTag(112);
      output.WriteInt64(MSize);
    }
    if (MCreateTime != 0L) {
      output.WriteRawTag(120);
      output.WriteInt64(MCreateTime);
    }
    if (MModifiedTime != 0L) {
      // From field 16 on, the tag exceeds 127 and needs two varint bytes. Field 16 as a varint
      // gives 128, written as 128 then 1; field 18 as bytes gives 18*8+2 = 146, written as 146
      // then 1.
      output.WriteRawTag(128, 1);
      output.WriteInt64(MModifiedTime);
    }
    if (MDuration != 0L) {
      output.WriteRawTag(136, 1);
      output.WriteInt64(MDuration);
    }
    if (MData.Length != 0) {
      output.WriteRawTag(146, 1);
      output.WriteBytes(MData);
    }
    if (MPath.Length != 0) {
      output.WriteRawTag(154, 1);
      output.WriteString(MPath);
    }
    if (MBitRate != 0) {
      output.WriteRawTag(160, 1);
      output.WriteInt32(MBitRate);
    }
    if (MSampleRate != 0) {
      output.WriteRawTag(168, 1);
      output.WriteInt32(MSampleRate);
    }
    if (MChannels != 0) {
      output.WriteRawTag(176, 1);
      output.WriteInt32(MChannels);
    }
    if (MArtwork.Length != 0) {
      output.WriteRawTag(186, 1);
      output.WriteBytes(MArtwork);
    }
    if (MTrackChannels != 0) {
      output.WriteRawTag(192, 1);
      output.WriteInt32(MTrackChannels);
    }
    if (MYear != 0) {
      output.WriteRawTag(200, 1);
      output.WriteInt32(MYear);
    }
    if (IsDelete != false) {
      output.WriteRawTag(208, 1);
      output.WriteBool(IsDelete);
    }
    if (StateValue != 0) {
      // Field 27 as a varint gives tag 216, written as 216 then 1. A StateValueMixed value then
      // takes ten more bytes.
      output.WriteRawTag(216, 1);
      output.WriteEnum((int) StateValue);
    }
    if (HasCanImport != false) {
      output.WriteRawTag(224, 1);
      output.WriteBool(HasCanImport);
    }
    if (MWidth != 0) {
      output.WriteRawTag(232, 1);
      output.WriteInt32(MWidth);
    }
    if (MHeight != 0) {
      output.WriteRawTag(240, 1);
      output.WriteInt32(MHeight);
    }
    // Unknown fields kept from parsing are written after all declared fields, so data this class
    // does not model survives a parse and write round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  /// <summary>
  /// Mirrors InternalWriteTo field by field: each present field costs its tag bytes plus its
  /// encoded value. A field added to one of the two methods must be added to the other in the same
  /// way, or the computed size will disagree with the bytes written.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (MId != 0L) {
      // Fields 1 to 15 take one tag byte. A varint value takes as many bytes as it needs, so MId =
      // 300 costs 1 + 2 = 3 bytes, and a negative long costs 1 + 10 = 11.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(MId);
    }
    if (MAlbumId != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(MAlbumId);
    }
    if (Type != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
    }
    if (MParent.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MParent);
    }
    if (MName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MName);
    }
    if (MNameNoExe.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MNameNoExe);
    }
    if (MSinger.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MSinger);
    }
    if (MAlbum.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MAlbum);
    }
    if (MGenre.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MGenre);
    }
    if (MBucketName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MBucketName);
    }
    if (MUrl.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MUrl);
    }
    if (MDownloadUrl.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MDownloadUrl);
    }
    if (MThumbnailUrl.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MThumbnailUrl);
    }
    if (MSize != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(MSize);
    }
    if (MCreateTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(MCreateTime);
    }
    if (MModifiedTime != 0L) {
      // Fields 16 to 30 need two tag bytes, hence the 2 in place of 1.
      size += 2 + pb::CodedOutputStream.ComputeInt64Size(MModifiedTime);
    }
    if (MDuration != 0L) {
      size += 2 + pb::CodedOutputStream.ComputeInt64Size(MDuration);
    }
    if (MData.Length != 0) {
      // ComputeBytesSize and ComputeStringSize include the length prefix, so a 200-byte payload
      // costs 2 + 2 + 200 = 204 bytes. For strings, the UTF-8 byte length counts, not the
      // character count.
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(MData);
    }
    if (MPath.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(MPath);
    }
    if (MBitRate != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(MBitRate);
    }
    if (MSampleRate != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(MSampleRate);
    }
    if (MChannels != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(MChannels);
    }
    if (MArtwork.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(MArtwork);
    }
    if (MTrackChannels != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(MTrackChannels);
    }
    if (MYear != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(MYear);
    }
    if (IsDelete != false) {
      // A bool is always a one-byte varint, so a true value costs its two tag bytes plus 1.
      size += 2 + 1;
    }
    if (StateValue != 0) {
      // A StateValueMixed value of -1 costs 2 + 10 = 12 bytes.
      size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) StateValue);
    }
    if (HasCanImport != false) {
      size += 2 + 1;
    }
    if (MWidth != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(MWidth);
    }
    if (MHeight != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(MHeight);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Copies only the fields of other that hold non-default values, so a merge can set a field but
  /// never clear it back to 0, false or empty. A null other is ignored.
  /// </summary>
  public void MergeFrom(SELLEVEXMedia other) {
    if (other == null) {
      return;
    }
    // Each check matches the default test in InternalWriteTo, so a field is copied exactly when it
    // would have been serialized.
    if (other.MId != 0L) {
      MId = other.MId;
    }
    if (other.MAlbumId != 0L) {
      MAlbumId = other.MAlbumId;
    }
    if (other.Type != 0) {
      Type = other.Type;
    }
    if (other.MParent.Length != 0) {
      MParent = other.MParent;
    }
    if (other.MName.Length != 0) {
      MName = other.MName;
    }
    if (other.MNameNoExe.Length != 0) {
      MNameNoExe = other.MNameNoExe;
    }
    if (other.MSinger.Length != 0) {
      MSinger = other.MSinger;
    }
    if (other.MAlbum.Length != 0) {
      MAlbum = other.MAlbum;
    }
    if (other.MGenre.Length != 0) {
      MGenre = other.MGenre;
    }
    if (other.MBucketName.Length != 0) {
      MBucketName = other.MBucketName;
    }
    if (other.MUrl.Length != 0) {
      MUrl = other.MUrl;
    }
    if (other.MDownloadUrl.Length != 0) {
      MDownloadUrl = other.MDownloadUrl;
    }
    if (other.MThumbnailUrl.Length != 0) {
      MThumbnailUrl = other.MThumbnailUrl;
    }
    if (other.MSize != 0L) {
      MSize = other.MSize;
    }
    if (other.MCreateTime != 0L) {
      MCreateTime = other.MCreateTime;
    }
    if (other.MModifiedTime != 0L) {
      MModifiedTime = other.MModifiedTime;
    }
    if (other.MDuration != 0L) {
      MDuration = other.MDuration;
    }
    if (other.MData.Length != 0) {
      MData = other.MData;
    }
    if (other.MPath.Length != 0) {
      MPath = other.MPath;
    }
    if (other.MBitRate != 0) {
      MBitRate = other.MBitRate;
    }
    if (other.MSampleRate != 0) {
      MSampleRate = other.MSampleRate;
    }
    if (other.MChannels != 0) {
      MChannels = other.MChannels;
    }
    if (other.MArtwork.Length != 0) {
      MArtwork = other.MArtwork;
    }
    if (other.MTrackChannels != 0) {
      MTrackChannels = other.MTrackChannels;
    }
    if (other.MYear != 0) {
      MYear = other.MYear;
    }
    if (other.IsDelete != false) {
      IsDelete = other.IsDelete;
    }
    if (other.StateValue != 0) {
      StateValue = other.StateValue;
    }
    if (other.HasCanImport != false) {
      HasCanImport = other.HasCanImport;
    }
    if (other.MWidth != 0) {
      MWidth = other.MWidth;
    }
    if (other.MHeight != 0) {
      MHeight = other.MHeight;
    }
    // Combines both unknown field sets rather than replacing this one.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage drives InternalMergeFrom. Fields are merged into this instance, so values
    // already set here stay unless the input carries the same field.
    input.ReadRawMessage(this);
  }
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. Otherwise it returns the
    // decoded tag number that the cases below compare against.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag without a case is stored in the unknown field set rather than rejected. This
          // includes a known field number arriving with a different wire type, such as field 1 as
          // length-delimited (tag 10).
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // When a field appears more than once in the input, each read overwrites the previous one,
        // so the last occurrence wins.
        case 8: {
          MId = input.ReadInt64();
          break;
        }
        case 16: {
          MAlbumId = input.ReadInt64();
          break;
        }
        case 24: {
          // Assigns the backing field directly with a plain cast, so an enum number not declared
          // in MediaType is kept as it is.
          type_ = (global::SELLEVEXMedia.Types.MediaType) input.ReadEnum();
          break;
        }
        case 34: {
          MParent = input.ReadString();
          break;
        }
        case 42: {
          MName = input.ReadString();
          break;
        }
        case 50: {
          MNameNoExe = input.ReadString();
          break;
        }
        case 58: {
          MSinger = input.ReadString();
          break;
        }
        case 66: {
          MAlbum = input.ReadString();
          break;
        }
        case 74: {
          MGenre = input.ReadString();
          break;
        }
        case 82: {
          MBucketName = input.ReadString();
          break;
        }
        case 90: {
          MUrl = input.ReadString();
          break;
        }
        case 98: {
          MDownloadUrl = input.ReadString();
          break;
        }
        case 106: {
          MThumbnailUrl = input.ReadString();
          break;
        }
        case 112: {
          MSize = input.ReadInt64();
          break;
        }
        case 120: {
          MCreateTime = input.ReadInt64();
          break;
        }
        case 128: {
          // The decoded tag 128 equals the first of the two bytes written for field 16. For tag
          // values from 128 to 255, the second byte is always 1.
          MModifiedTime = input.ReadInt64();
          break;
        }
        case 136: {
          MDuration = input.ReadInt64();
          break;
        }
        case 146: {
          MData = input.ReadBytes();
          break;
        }
        case 154: {
          MPath = input.ReadString();
          break;
        }
        case 160: {
          MBitRate = input.ReadInt32();
          break;
        }
        case 168: {
          MSampleRate = input.ReadInt32();
          break;
        }
        case 176: {
          MChannels = input.ReadInt32();
          break;
        }
        case 186: {
          MArtwork = input.ReadBytes();
          break;
        }
        case 192: {
          MTrackChannels = input.ReadInt32();
          break;
        }
        case 200: {
          MYear = input.ReadInt32();
          break;
        }
        case 208: {
          IsDelete = input.ReadBool();
          break;
        }
        case 216: {
          // A negative value such as StateValueMixed reads back as -1 because ReadEnum takes the
          // sign-extended varint as a 32-bit value.
          stateValue_ = (global::SELLEVEXMedia.Types.Control) input.ReadEnum();
          break;
        }
        case 224: {
          HasCanImport = input.ReadBool();
          break;
        }
        case 232: {
          MWidth = input.ReadInt32();
          break;
        }
        case 240: {
          MHeight = input.ReadInt32();
          break;
        }
      }
    }
  }
  #endregion

}
#endregion Messages
#endregion Designer generated code
