/*
 * Builds, once per process, the Google.Protobuf file descriptor for a device data model and
 * exposes it through a single read-only property. The static constructor joins base64 text,
 * decodes it to serialized descriptor bytes, and describes every generated C# message class by its
 * CLR type, parser, property names, nested enum types and nested message info. It then passes the
 * bytes and that tree of type info to FileDescriptor.FromGeneratedCode, which ties each schema
 * message and field to its class and property so protobuf reflection works for them. The only
 * shared state is one static field, written once by the static constructor. Callers need no set-up
 * step, because the runtime runs the static constructor before the property is first read.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using SELLEVEXModel;

/// <summary>
/// Static holder with no instances and no instance members. Its single public entry point is the
/// Descriptor property, and all the work happens in the static constructor.
/// </summary>
public static class SELLEVEXDeviceReflection
{
    /// <summary>
    /// Written once, by the static constructor, and never reassigned afterwards. Outside code
    /// cannot observe it as null, because the property that reads it can only run after the static
    /// constructor has completed.
    /// </summary>
    private static FileDescriptor descriptor;

    /// <summary>
    /// Reading this property for the first time triggers the static constructor. If that
    /// constructor throws, for example on malformed base64 or a type-info mismatch, the runtime
    /// wraps the failure in a TypeInitializationException. Every later access in the same process
    /// then throws again, rather than retrying.
    /// </summary>
    public static FileDescriptor Descriptor
    {
        // Returns the same descriptor instance on every call. No lock or lazy check is needed
        // here, because the runtime guarantees the static constructor runs exactly once, even
        // under concurrent first access.
        get { return descriptor; }
    }

    /// <summary>
    /// The order of steps matters. The text is decoded first, then the innermost nested type infos
    /// are built, then the parents that reference them, and finally the descriptor is created from
    /// the bytes and the complete tree. A parent's nestedTypes array refers to these locals, so
    /// each nested info must be assigned before the parent info that lists it. The field is
    /// assigned only after FromGeneratedCode returns successfully.
    /// </summary>
    static SELLEVEXDeviceReflection()
    {
        // The base64 text is split into many string literals that string.Concat joins with no
        // separator. The split does not change the decoded bytes. The joined text must stay
        // exactly intact: adding, dropping or reordering a single chunk either breaks base64
        // decoding or yields different schema bytes that no longer line up with the type infos
        // built below.
        string descriptorText = string.Concat(new string[]
        {
            "ChBJTUJfRGV2aWNlLnByb3RvIokICglJTUJEZXZpY2USFgoEaW5mbxgBIAEo",
            "CzIILklNQkluZm8SFgoEd2lmaRgCIAMoCzIILklNQldpRmkSGAoFYWxidW0Y",
            "AyADKAsyCS5JTUJBbGJ1bRIYCgVhdWRpbxgEIAMoCzIJLklNQk1lZGlhEhgK",
            "BXZpZGVvGAUgAygLMgkuSU1CTWVkaWESGwoIcmluZ3RvbmUYBiADKAsyCS5J",
            "TUJNZWRpYRIkCgdhY2NvdW50GAcgAygLMhMuSU1CQ2FsZW5kYXJBY2NvdW50",
            "EhwKB2NvbnRhY3QYCCADKAsyCy5JTUJDb250YWN0EiQKC2NhbGxDb250YWN0",
            "GAkgAygLMg8uSU1CQ2FsbENvbnRhY3QSHAoHc21zQ2hhdBgKIAMoCzILLklN",
            "QlNNU0NoYXQSHgoIZG9jdW1lbnQYCyADKAsyDC5JTUJEb2N1bWVudBIaCgRi",
            "b29rGAwgAygLMgwuSU1CRG9jdW1lbnQSGQoDYXBrGA0gAygLMgwuSU1CRG9j",
            "dW1lbnQSHAoGemlwcGVkGA4gAygLMgwuSU1CRG9jdW1lbnQSFAoDYXBwGA8g",
            "AygLMgcuSU1CQXBwEigKDXNhZmFyaUhpc3RvcnkYECADKAsyES5JTUJTYWZh",
            "cmlIaXN0b3J5EiAKCXZvaWNlTWFpbBgRIAMoCzINLklNQlZvaWNlTWFpbBIe",
            "Cghib29rbWFyaxgSIAMoCzIMLklNQkJvb2ttYXJrEiAKCW5vdGVHcm91cBgT",
            "IAMoCzINLklNQk5vdGVHcm91cBIkCgltUGxheWxpc3QYFCADKAsyES5JTUJN",
            "ZWRpYVBsYXlsaXN0Eh0KCm11c2ljVmlkZW8YFSADKAsyCS5JTUJNZWRpYRIc",
            "Cglob21lVmlkZW8YFiADKAsyCS5JTUJNZWRpYRIZCgZ0dlNob3cYFyADKAsy",
            "CS5JTUJNZWRpYRIaCgdwb2RDYXN0GBggAygLMgkuSU1CTWVkaWESGgoHaVR1",
            "bmVzVRgZIAMoCzIJLklNQk1lZGlhEhwKCXZvaWNlTWVtbxgaIAMoCzIJLklN",
            "Qk1lZGlhEhwKCWF1ZGlvQm9vaxgbIAMoCzIJLklNQk1lZGlhEh4KCHJlbWlu",
            "ZGVyGBwgAygLMgwuSU1CUmVtaW5kZXISGQoGYWxhcm1zGB0gAygLMgkuSU1C",
            "QWxhcm0SHwoKc2ltQ29udGFjdBgeIAMoCzILLklNQkNvbnRhY3QSIwoNc21z",
            "QXR0YWNobWVudBgfIAMoCzIMLklNQkRvY3VtZW50EhgKBWZpbGVzGCAgAygL",
            "MgkuSU1CRmlsZXMSEwoLaXNDb25uZWN0ZWQYZCABKAgSDgoGc3RhdHVzGGUg",
            "ASgJEg4KBmhhc1NpbRhmIAEoCCKMBwoHSU1CSW5mbxIMCgR1dWlkGAEgASgJ",
            "EhAKCHZlbmRvcklkGAIgASgJEhEKCXByb2R1Y3RJZBgDIAEoCRIPCgdkZXZO",
            "YW1lGAQgASgJEhAKCGRldk1vZGVsGAUgASgJEhMKC2RldkJhc2ViYW5kGAYg",
            "ASgJEhgKEGRldktlcm5lbFZlcnNpb24YByABKAkSGgoSZGV2SW50ZXJuYWxW",
            "ZXJzaW9uGAggASgJEhoKEmRldkhhcmR3YXJlVmVyc2lvbhgJIAEoCRISCgpk",
            "ZXZWZXJzaW9uGAogASgJEhsKE2RldlNjcmVlblJlc29sdXRpb24YCyABKAkS",
            "FgoOZGV2UGhvbmVOdW1iZXIYDCABKAkSDwoHZGV2SU1FSRgNIAEoCRITCgtk",
            "ZXZSb290UGF0aBgOIAEoCRISCgpkZXZQYXRoRGlyGA8gASgJEg0KBWRldklQ",
            "GBAgASgJEhMKC2RldlNvY2tldElQGBEgASgJEhAKCGRldlRva2VuGBIgASgJ",
            "EhMKC2RldlBsYXRmb3JtGBMgASgJEhMKC2RldkRldmljZUlkGBQgASgJEhQK",
            "DGRldlNlcnZpY2VJZBgVIAEoCRIVCg1kZXZBcHBWZXJzaW9uGBYgASgJEhcK",
            "D2RldlNlcmlhbE51bWJlchgXIAEoCRIQCghkZXZCcmFuZBgYIAEoCRIXCg9k",
            "ZXZCYXR0ZXJ5TGV2ZWwYGSABKAkSDgoGaXNSb290GBogASgIEhUKDWlzV2lm",
            "aUNvbm5lY3QYGyABKAgSFgoOaXNSYWRhckNvbm5lY3QYHCABKAgSDQoFaXNQ",
            "YWQYHSABKAgSEAoIaXNHb29nbGUYHiABKAgSDwoHaXNHcmFudBgfIAEoCBIM",
            "CgRwb3J0GCAgASgFEhEKCWxvY2FsUG9ydBghIAEoAxISCgpyZW1vdGVQb3J0",
            "GCIgASgDEhIKCnVwZGF0ZVRpbWUYIyABKAMSIQoHc3RvcmFnZRhkIAMoCzIQ",
            "LklNQkluZm8uU3RvcmFnZRqSAQoHU3RvcmFnZRIVCg1hdmFpbGFibGVTaXpl",
            "GAEgASgDEhEKCXRvdGFsU2l6ZRgCIAEoAxITCgtzdG9yYWdlS2luZBgDIAEo",
            "CRITCgtzdG9yYWdlUGF0aBgEIAEoCRIXCg9zdG9yYWdlUm9vdFBhdGgYBSAB",
            "KAkSGgoSc3RvcmFnZURlc2NyaXB0aW9uGAYgASgJIoACCgdJTUJXaUZpEhAK",
            "CHRva2VuS2V5GAEgASgJEhMKC3FyQ29kZUltYWdlGAIgASgMEgwKBG5hbWUY",
            "AyABKAkSEAoIcGFzc3dvcmQYBCABKAkSJAoKc3RhdGVWYWx1ZRgFIAEoDjIQ",
            "LklNQldpRmkuQ29udHJvbBIQCghpc0RlbGV0ZRgGIAEoCBIUCgxoYXNDYW5J",
            "bXBvcnQYByABKAgSEgoKaGFzVmlzaWJsZRgIIAEoCCJMCgdDb250cm9sEhEK",
            "DVN0YXRlVmFsdWVPZmYQABIQCgxTdGF0ZVZhbHVlT24QARIcCg9TdGF0ZVZh",
            "bHVlTWl4ZWQQ////////////ASLUCAoISU1CQWxidW0SGgoDYUlkGAEgASgL",
            "Mg0uSWRlbmZpdGlmaWVyEhAKCGFhbGJ1bUlkGAIgASgJEg0KBWFOYW1lGAMg",
            "ASgJEg8KB2FQYXJlbnQYBCABKAkSDgoGYUNvdW50GAUgASgFEhAKCGlzVW5r",
            "bm93GAYgASgIEhYKDmhhc011c2ljVmlkZW9zGAcgASgIEhEKCWhhc01vdmll",
            "cxgIIAEoCBIQCghoYXNNdXNpYxgJIAEoCBIQCghoYXNTb25ncxgKIAEoCBIT",
            "CgtoYXNBcHBBbGJ1bRgLIAEoCBIWCg5oYXNIaWRkZW5BbGJ1bRgMIAEoCBIU",
            "CgxoYXNDYW5EZWxldGUYDSABKAgSFAoMaGFzQ2FuSW1wb3J0GA4gASgIEhoK",
            "Emhhc0NhbkRlbGV0ZUJ1Y2tldBgPIAEoCBIlCgpzdGF0ZVZhbHVlGBAgASgO",
            "MhEuSU1CQWxidW0uQ29udHJvbBIQCghpc0RlbGV0ZRgRIAEoCBIeCgVwaG90",
            "bxhkIAMoCzIPLklNQkFsYnVtLlBob3RvGuwECgVQaG90bxIaCgNwSWQYASAB",
            "KAsyDS5JZGVuZml0aWZpZXISEgoKcEFsYnVtTmFtZRgCIAEoCRINCgVwTmFt",
            "ZRgDIAEoCRISCgpwTmFtZU5vRXhlGAQgASgJEgwKBHBVcmwYBSABKAkSFAoM",
            "cERvd25sb2FkVXJsGAYgASgJEhUKDXBUaHVtYm5haWxVcmwYByABKAkSEQoJ",
            "cE1pbWVUeXBlGAggASgJEg0KBXBTaXplGAkgASgDEhYKDnBUaHVtYm5haWxT",
            "aXplGAogASgDEhMKC3BDcmVhdGVUaW1lGAsgASgDEhUKDXBNb2RpZmllZFRp",
            "bWUYDCABKAMSDgoGcFdpZHRoGA0gASgFEg8KB3BIZWlnaHQYDiABKAUSDQoF",
            "cERhdGEYDyABKAwSDwoHaGFzRWRpdBgQIAEoCBIPCgdpc1ZpZGVvGBEgASgI",
            "EhMKC2Zyb21MaWJyYXJ5GBIgASgIEg0KBXBQYXRoGBMgASgJEhQKDGlzTG9j",
            "YWxQaG90bxgUIAEoCBIWCg5pc1Bob3RvTGlicmFyeRgVIAEoCBISCgpjb250",
            "aW51b3VzGBYgASgIEhAKCGlzRGVsZXRlGBcgASgIEisKCnN0YXRlVmFsdWUY",
            "GCABKA4yFy5JTUJBbGJ1bS5QaG90by5Db250cm9sEhQKDGhhc0NhbkltcG9y",
            "dBgZIAEoCBIUCgxwVGh1bWJuYWlsSWQYGiABKAUiTAoHQ29udHJvbBIRCg1T",
            "dGF0ZVZhbHVlT2ZmEAASEAoMU3RhdGVWYWx1ZU9uEAESHAoPU3RhdGVWYWx1",
            "ZU1peGVkEP///////////wEiTAoHQ29udHJvbBIRCg1TdGF0ZVZhbHVlT2Zm",
            "EAASEAoMU3RhdGVWYWx1ZU9uEAESHAoPU3RhdGVWYWx1ZU1peGVkEP//////",
            "/////wEiogcKCElNQk1lZGlhEgsKA21JZBgBIAEoAxIQCghtQWxidW1JZBgC",
            "IAEoAxIhCgRUeXBlGAMgASgOMhMuSU1CTWVkaWEuTWVkaWFUeXBlEg8KB21Q",
            "YXJlbnQYBCABKAkSDQoFbU5hbWUYBSABKAkSEgoKbU5hbWVOb0V4ZRgGIAEo",
            "CRIPCgdtU2luZ2VyGAcgASgJEg4KBm1BbGJ1bRgIIAEoCRIOCgZtR2VucmUY",
            "CSABKAkSEwoLbUJ1Y2tldE5hbWUYCiABKAkSDAoEbVVybBgLIAEoCRIUCgxt",
            "RG93bmxvYWRVcmwYDCABKAkSFQoNbVRodW1ibmFpbFVybBgNIAEoCRINCgVt",
            "U2l6ZRgOIAEoAxITCgttQ3JlYXRlVGltZRgPIAEoAxIVCg1tTW9kaWZpZWRU",
            "aW1lGBAgASgDEhEKCW1EdXJhdGlvbhgRIAEoAxINCgVtRGF0YRgSIAEoDBIN",
            "CgVtUGF0aBgTIAEoCRIQCghtQml0UmF0ZRgUIAEoBRITCgttU2FtcGxlUmF0",
            "ZRgVIAEoBRIRCgltQ2hhbm5lbHMYFiABKAUSEAoIbUFydHdvcmsYFyABKAwS",
            "FgoObVRyYWNrQ2hhbm5lbHMYGCABKAUSDQoFbVllYXIYGSABKAUSEAoIaXNE",
            "ZWxldGUYGiABKAgSJQoKc3RhdGVWYWx1ZRgbIAEoDjIRLklNQk1lZGlhLkNv",
            "bnRyb2wSFAoMaGFzQ2FuSW1wb3J0GBwgASgIEg4KBm1XaWR0aBgdIAEoBRIP",
            "CgdtSGVpZ2h0GB4gASgFIoECCglNZWRpYVR5cGUSCwoHVW5Lbm93bhAAEgkK",
            "BUF1ZGlvEAESCQoFVmlkZW8QAhILCgdQb2RjYXN0EAQSEAoMVmlkZW9Qb2Rj",
            "YXN0EAYSDQoJQXVkaW9ib29rEAgSDgoKTXVzaWNWaWRlbxAgEgoKBlRWU2hv",
            "dxBAEg4KClRWQW5kTXVzaWMQYBIOCghSaW5ndG9uZRCAgAESDgoJVm9pY2VN",
            "ZW1vEKgCEhMKDGlUdW5lc1VHcm91cBCAgIABEg4KB2lUdW5lc1UQgYCAARIT",
            "CgxpVHVuZXNVVmlkZW8QgoCAARINCglWaWRlb19OZXcQZBIOCglIb21lVmlk",
            "ZW8QgAgiTAoHQ29udHJvbBIRCg1TdGF0ZVZhbHVlT2ZmEAASEAoMU3RhdGVW",
            "YWx1ZU9uEAESHAoPU3RhdGVWYWx1ZU1peGVkEP///////////wEi7QgKEklN",
            "QkNhbGVuZGFyQWNjb3VudBIMCgRjYUlkGAEgASgFEg8KB2NhUm93SWQYAiAB",
            "KAUSDgoGY2FOYW1lGAMgASgJEhUKDWNhQWNjb3VudE5hbWUYBCABKAkSFQoN",
            "Y2FBY2NvdW50VHlwZRgFIAEoCRIZChFjYUNvbG9yQ29tcG9uZW50cxgGIAEo",
            "DBIvCgpzdGF0ZVZhbHVlGAcgASgOMhsuSU1CQ2FsZW5kYXJBY2NvdW50LkNv",
            "bnRyb2wSEAoIaXNEZWxldGUYCCABKAgSFAoMaGFzQ2FuSW1wb3J0GAkgASgI",
            "EigKBWV2ZW50GGQgAygLMhkuSU1CQ2FsZW5kYXJBY2NvdW50LkV2ZW50Go0G",
            "CgVFdmVudBILCgNlSWQYASABKAUSEQoJZVBhcmVudElkGAIgASgFEg0KBWVO",
            "YW1lGAMgASgJEhQKDGVBY2NvdW50TmFtZRgEIAEoCRIUCgxlRGVzY3JpcHRp",
            "b24YBSABKAkSEQoJZUxvY2F0aW9uGAYgASgJEhgKEGVTdGFydFRpbWVTdHJp",
            "bmcYByABKAkSFgoOZUVuZFRpbWVTdHJpbmcYCCABKAkSDAoEZVVybBgJIAEo",
            "CRISCgplU3RhcnRUaW1lGAogASgDEhAKCGVFbmRUaW1lGAsgASgDEhIKCmVG",
            "cmVxdWVuY3kYDCABKAkSEQoJZUludGVydmFsGA0gASgJEg4KBmVVbnRpbBgO",
            "IAEoAxIRCgllVGltZVpvbmUYDyABKAkSDwoHZUFsbERheRgQIAEoCBIVCg1l",
            "V2Vla1N0YXJ0RGF5GBEgASgJEhIKCmVCeURheURheXMYEiABKAwSEgoKZUJ5",
            "RGF5RnJlcRgTIAEoDBIQCghlQnlNb250aBgUIAEoDBIRCgllQnlTZXRQb3MY",
            "FSABKAwSEAoIaXNEZWxldGUYFiABKAgSNQoKc3RhdGVWYWx1ZRgXIAEoDjIh",
            "LklNQkNhbGVuZGFyQWNjb3VudC5FdmVudC5Db250cm9sEhQKDGhhc0Nhbklt",
            "cG9ydBgYIAEoCBI0CghyZW1pbmRlchhkIAMoCzIiLklNQkNhbGVuZGFyQWNj",
            "b3VudC5FdmVudC5SZW1pbmRlchI2CglhdHRlbmRlc3MYZSADKAsyIy5JTUJD",
            "YWxlbmRhckFjY291bnQuRXZlbnQuQXR0ZW5kZWVzGiAKCFJlbWluZGVyEhQK",
            "DHJlbWluZGVyTmFtZRgBIAEoCRo0CglBdHRlbmRlZXMSCgoCSWQYASABKAUS",
            "DAoETmFtZRgCIAEoCRINCgVFbWFpbBgDIAEoCSJMCgdDb250cm9sEhEKDVN0",
            "YXRlVmFsdWVPZmYQABIQCgxTdGF0ZVZhbHVlT24QARIcCg9TdGF0ZVZhbHVl",
            "TWl4ZWQQ////////////ASJMCgdDb250cm9sEhEKDVN0YXRlVmFsdWVPZmYQ",
            "ABIQCgxTdGF0ZVZhbHVlT24QARIcCg9TdGF0ZVZhbHVlTWl4ZWQQ////////",
            "////ASKiCwoKSU1CQ29udGFjdBILCgNjSWQYASABKAUSDgoGY1Jhd0lkGAIg",
            "ASgFEhAKCGhhc0ltYWdlGAMgASgIEgwKBHR5cGUYBCABKAkSEAoIaXNEZWxl",
            "dGUYBSABKAgSJwoKc3RhdGVWYWx1ZRgGIAEoDjITLklNQkNvbnRhY3QuQ29u",
            "dHJvbBIUCgxoYXNDYW5JbXBvcnQYByABKAgSIgoKY0hlYWRJbWFnZRhkIAEo",
            "CzIOLklNQkxhYmVsVmFsdWUSIQoJY0Z1bGxOYW1lGGUgASgLMg4uSU1CTGFi",
            "ZWxWYWx1ZRIhCgljTmlja05hbWUYZiABKAsyDi5JTUJMYWJlbFZhbHVlEiIK",
            "CmNGaXJzdE5hbWUYZyABKAsyDi5JTUJMYWJlbFZhbHVlEiYKDmNGaXJzdE5h",
            "bWVZb21pGGggASgLMg4uSU1CTGFiZWxWYWx1ZRIhCgljTGFzdE5hbWUYaSAB",
            "KAsyDi5JTUJMYWJlbFZhbHVlEiUKDWNMYXN0TmFtZVlvbWkYaiABKAsyDi5J",
            "TUJMYWJlbFZhbHVlEiUKDWNMYXN0TmFtZVByb24YayABKAsyDi5JTUJMYWJl",
            "bFZhbHVlEicKD2NMYXN0TmFtZU1haWRlbhhsIAEoCzIOLklNQkxhYmVsVmFs",
            "dWUSIwoLY01pZGRsZU5hbWUYbSABKAsyDi5JTUJMYWJlbFZhbHVlEicKD2NN",
            "aWRkbGVOYW1lWW9taRhuIAEoCzIOLklNQkxhYmVsVmFsdWUSHwoHY1ByZWZp",
            "eBhvIAEoCzIOLklNQkxhYmVsVmFsdWUSHwoHY1N1ZmZpeBhwIAEoCzIOLklN",
            "QkxhYmVsVmFsdWUSIAoIY0NvbXBhbnkYcSABKAsyDi5JTUJMYWJlbFZhbHVl",
            "EiQKDGNDb21wYW55WW9taRhyIAEoCzIOLklNQkxhYmVsVmFsdWUSIwoLY0Rl",
            "cGFydG1lbnQYcyABKAsyDi5JTUJMYWJlbFZhbHVlEhwKBGNKb2IYdCABKAsy",
            "Di5JTUJMYWJlbFZhbHVlEh0KBWNOb3RlGHUgASgLMg4uSU1CTGFiZWxWYWx1",
            "ZRIkCgxjRGlzcGxheVR5cGUYdiABKAsyDi5JTUJMYWJlbFZhbHVlEiQKDGNQ",
            "aG9uZU51bWJlchh3IAMoCzIOLklNQkxhYmVsVmFsdWUSHgoGY0VtYWlsGHgg",
            "AygLMg4uSU1CTGFiZWxWYWx1ZRIlCghjQWRkcmVzcxh5IAMoCzITLklNQkNv",
            "bnRhY3QuQWRkcmVzcxIhCgljQmlydGhkYXkYeiADKAsyDi5JTUJMYWJlbFZh",
            "bHVlEh0KBWNEYXRlGHsgAygLMg4uSU1CTGFiZWxWYWx1ZRIhCgljUmVsYXRp",
            "b24YfCADKAsyDi5JTUJMYWJlbFZhbHVlEiAKCGNXZWJzaXRlGH0gAygLMg4u",
            "SU1CTGFiZWxWYWx1ZRIbCgNjSU0YfiADKAsyDi5JTUJMYWJlbFZhbHVlEhwK",
            "BGNJTXMYfyADKAsyDi5JTUJMYWJlbFZhbHVlGtgBCgdBZGRyZXNzEg0KBWxh",
            "YmVsGAEgASgJEhMKC2NvdW50cnlDb2RlGAIgASgJEg8KB2NvdW50cnkYAyAB",
            "KAkSDQoFc3RhdGUYBCABKAkSDgoGcmVnaW9uGAUgASgJEgwKBGNpdHkYBiAB",
            "KAkSDgoGc3RyZWV0GAcgASgJEhIKCnBvc3RhbENvZGUYCCABKAkSDgoGZGF0",
            "YUlkGAkgASgFEhEKCWxhYmVsVHlwZRgKIAEoBRISCgphbGxBZGRyZXNzGAsg",
            "ASgJEhAKCGlzRGVsZXRlGAwgASgIIkwKB0NvbnRyb2wSEQoNU3RhdGVWYWx1",
            "ZU9mZhAAEhAKDFN0YXRlVmFsdWVPbhABEhwKD1N0YXRlVmFsdWVNaXhlZBD/",
            "//////////8BIqIGCg5JTUJDYWxsQ29udGFjdBIPCgdjY0NvdW50GAEgASgF",
            "Eg4KBmNjTmFtZRgCIAEoCRIVCg1jY1Bob25lTnVtYmVyGAMgASgJEisKCnN0",
            "YXRlVmFsdWUYBCABKA4yFy5JTUJDYWxsQ29udGFjdC5Db250cm9sEhAKCGlz",
            "RGVsZXRlGAUgASgIEhQKDGhhc0NhbkltcG9ydBgGIAEoCBIoCgdoaXN0b3J5",
            "GGQgAygLMhcuSU1CQ2FsbENvbnRhY3QuSGlzdG9yeRqKBAoHSGlzdG9yeRIL",
            "CgNoSWQYASABKAUSDQoFaE5hbWUYAiABKAkSFAoMaFBob25lTnVtYmVyGAMg",
            "ASgJEg0KBWhEYXRlGAQgASgDEhMKC2hEYXRlU3RyaW5nGAUgASgJEhMKC2hU",
            "aW1lU3RyaW5nGAYgASgJEhcKD2hEYXRlVGltZVN0cmluZxgHIAEoCRINCgVo",
            "VHlwZRgIIAEoCRIRCgloRHVyYXRpb24YCSABKAMSDgoGaEZhbGdzGAogASgF",
            "Eg0KBWhSZWFkGAsgASgFEhEKCWhBbnN3ZXJlZBgMIAEoBRIUCgxoWm9yaWdp",
            "bmF0ZWQYDSABKAUSDQoFaFpPcHQYDiABKAUSGwoTaERpc2Nvbm5lY3RlZFJl",
            "YXNvbhgPIAEoBRIUCgxoQ291bnRyeUNvZGUYECABKAkSEgoKaERhdGVCeXRl",
            "cxgRIAEoDBIQCghpc0RlbGV0ZRgSIAEoCBIzCgpzdGF0ZVZhbHVlGBMgASgO",
            "Mh8uSU1CQ2FsbENvbnRhY3QuSGlzdG9yeS5Db250cm9sEhQKDGhhc0Nhbklt",
            "cG9ydBgUIAEoCBIQCghoYXNWaWRlbxgVIAEoCCJMCgdDb250cm9sEhEKDVN0",
            "YXRlVmFsdWVPZmYQABIQCgxTdGF0ZVZhbHVlT24QARIcCg9TdGF0ZVZhbHVl",
            "TWl4ZWQQ////////////ASJMCgdDb250cm9sEhEKDVN0YXRlVmFsdWVPZmYQ",
            "ABIQCgxTdGF0ZVZhbHVlT24QARIcCg9TdGF0ZVZhbHVlTWl4ZWQQ////////",
            "////ASLnDgoKSU1CU01TQ2hhdBINCgVjVHlwZRgBIAEoBRILCgNjSWQYAiAB",
            "KAUSDQoFY05hbWUYAyABKAkSEQoJY0xhc3ROYW1lGAQgASgJEhEKCWNMYXN0",
            "VGltZRgFIAEoCRITCgtjUmVjaXBpZW50cxgGIAEoBRIVCg1jTWVzc2FnZUNv",
            "dW50GAcgASgFEhQKDGNIZWFkZXJJbWFnZRgIIAEoDBINCgVjRGF0ZRgJIAEo",
            "AxIOCgZjUm93SWQYCiABKAUSEgoKaXNFeGlzdFJvdxgLIAEoCBIYChBjQ2hh",
            "dEluZGVudGlmaWVyGAwgASgJEicKCnN0YXRlVmFsdWUYDSABKA4yEy5JTUJT",
            "TVNDaGF0LkNvbnRyb2wSEAoIaXNEZWxldGUYDiABKAgSFAoMaGFzQ2FuSW1w",
            "b3J0GA8gASgIEigKCWNoYXRQaG9uZRhkIAMoCzIVLklNQlNNU0NoYXQuQ2hh",
            "dFBob25lEicKCnNtc01lc3NhZ2UYZSADKAsyEy5JTUJTTVNDaGF0Lk1lc3Nh",
            "Z2UaHgoJQ2hhdFBob25lEhEKCXBob25lTmFtZRgBIAEoCRrmCgoHTWVzc2Fn",
            "ZRILCgNtSWQYASABKAUSDwoHbUNoYXRJZBgCIAEoBRIPCgdtU3RhdHVzGAMg",
            "ASgFEhEKCW1LaW5kVHlwZRgEIAEoBRINCgVtVHlwZRgFIAEoBRINCgVtTmFt",
            "ZRgGIAEoCRIQCghtQWRkcmVzcxgHIAEoCRINCgVtUmVhZBgIIAEoCBINCgVt",
            "RGF0ZRgJIAEoAxIRCgltUmVhZERhdGUYCiABKAMSEAoIbVNlcnZpY2UYCyAB",
            "KAkSFQoNbU5ld0NoYXRSb3dJRBgMIAEoBRIVCg1tTmV3SGFuZFJvd0lEGA0g",
            "ASgFEhAKCG1TdWJqZWN0GA4gASgJEhQKDGhhc0RlbGl2ZXJlZBgPIAEoCBIW",
            "Cg5oYXNBdHRhY2htZW50cxgQIAEoCBIPCgdoYXNSZWFkGBEgASgIEg8KB2hh",
            "c1NlbnQYEiABKAgSFQoNbUFjY291bnRMb2dpbhgTIAEoCRIQCghpc0RlbGV0",
            "ZRgUIAEoCBIvCgpzdGF0ZVZhbHVlGBUgASgOMhsuSU1CU01TQ2hhdC5NZXNz",
            "YWdlLkNvbnRyb2wSFAoMaGFzQ2FuSW1wb3J0GBYgASgIEgwKBG1Cb3gYMiAB",
            "KAUSDgoGbVN1YkNzGDMgASgFEhAKCG1WZXJzaW9uGDQgASgFEgwKBG1QcmkY",
            "NSABKAUSDQoFbVNpemUYNiABKAUSDQoFbVRySWQYNyABKAkSEAoIbVN1Yk5h",
            "bWUYOCABKAkSDAoEbUN0dBg5IAEoCRINCgVtTUNscxg6IAEoCRIsCgdhZGRy",
            "ZXNzGGQgAygLMhsuSU1CU01TQ2hhdC5NZXNzYWdlLkFkZHJlc3MSMgoKYXR0",
            "YWNobWVudBhlIAMoCzIeLklNQlNNU0NoYXQuTWVzc2FnZS5BdHRhY2htZW50",
            "GjsKB0FkZHJlc3MSDQoFYVR5cGUYASABKAUSEAoIYUNoYXJzZXQYAiABKAUS",
            "DwoHYU51bWJlchgDIAEoCRqtBAoKQXR0YWNobWVudBIMCgRhU2VxGAEgASgF",
            "EhAKCGFDaGFyc2V0GAIgASgFEg8KB2FQYXJ0SWQYAyABKAMSEQoJYVBhcnRO",
            "YW1lGAQgASgJEgsKA2FDdBgFIAEoCRIMCgRhQ2lkGAYgASgJEgsKA2FDbBgH",
            "IAEoCRINCgVhVGV4dBgIIAEoCRINCgVhTmFtZRgJIAEoCRIMCgRhVXJsGAog",
            "ASgJEg0KBWFQYXRoGAsgASgJEhAKCGFVdGlOYW1lGAwgASgJEg0KBWFEYXRl",
            "GA0gASgDEg0KBWFEYXRhGA4gASgMEg0KBWFTaXplGA8gASgDEhQKDGFEb3du",
            "bG9hZFVybBgQIAEoCRIQCghpc0RlbGV0ZRgRIAEoCBI6CgpzdGF0ZVZhbHVl",
            "GBIgASgOMiYuSU1CU01TQ2hhdC5NZXNzYWdlLkF0dGFjaG1lbnQuQ29udHJv",
            "bBIUCgxoYXNDYW5JbXBvcnQYEyABKAgSIQoGZGV0YWlsGGQgAygLMhEuQXR0",
            "YWNobWVudERldGFpbBI1CgZyYW5kb20YZSADKAsyJS5JTUJTTVNDaGF0Lk1l",
            "c3NhZ2UuQXR0YWNobWVudC5SYW5kb20aFwoGUmFuZG9tEg0KBXZhbHVlGAEg",
            "ASgJIkwKB0NvbnRyb2wSEQoNU3RhdGVWYWx1ZU9mZhAAEhAKDFN0YXRlVmFs",
            "dWVPbhABEhwKD1N0YXRlVmFsdWVNaXhlZBD///////////8BIkwKB0NvbnRy",
            "b2wSEQoNU3RhdGVWYWx1ZU9mZhAAEhAKDFN0YXRlVmFsdWVPbhABEhwKD1N0",
            "YXRlVmFsdWVNaXhlZBD///////////8BIkwKB0NvbnRyb2wSEQoNU3RhdGVW",
            "YWx1ZU9mZhAAEhAKDFN0YXRlVmFsdWVPbhABEhwKD1N0YXRlVmFsdWVNaXhl",
            "ZBD///////////8BIu8DCgtJTUJEb2N1bWVudBINCgVkTmFtZRgBIAEoCRIT",
            "CgtkUGFyZW50TmFtZRgCIAEoCRIRCglkRmlsZVBhdGgYAyABKAkSFgoOZEZp",
            "bGVFeHRlbnNpb24YBCABKAkSEQoJZEZpbGVUeXBlGAUgASgJEhEKCWRNaW1l",
            "VHlwZRgGIAEoCRIUCgxkRG93bmxvYWRVcmwYByABKAkSDgoGZEltYWdlGAgg",
            "ASgMEhMKC2RDcmVhdGVUaW1lGAkgASgDEhUKDWRNb2RpZmllZFRpbWUYCiAB",
            "KAMSEQoJZEZpbGVTaXplGAsgASgDEhIKCmhhc0RvY0ZpbGUYDCABKAgSDQoF",
            "ZERhdGEYDSABKAwSDQoFZFBhdGgYDiABKAkSDAoEZFVybBgPIAEoCRIQCghp",
            "c0RlbGV0ZRgQIAEoCBIoCgpzdGF0ZVZhbHVlGBEgASgOMhQuSU1CRG9jdW1l",
            "bnQuQ29udHJvbBIUCgxkUGFja2FnZU5hbWUYEiABKAkSEAoIZFZlcnNpb24Y",
            "EyABKAkSFAoMaGFzQ2FuSW1wb3J0GBQgASgIIkwKB0NvbnRyb2wSEQoNU3Rh",
            "dGVWYWx1ZU9mZhAAEhAKDFN0YXRlVmFsdWVPbhABEhwKD1N0YXRlVmFsdWVN",
            "aXhlZBD///////////8BIqwDCgZJTUJBcHASCwoDYUlkGAEgASgFEg4KBmFG",
            "bGFnZRgCIAEoBRIUCgxhVmVyc2lvbkNvZGUYAyABKAUSDQoFYVNpemUYBCAB",
            "KAMSDQoFYU5hbWUYBSABKAkSFAoMYVBhY2thZ2VOYW1lGAYgASgJEhAKCGFW",
            "ZXJzaW9uGAcgASgJEhAKCGFTcmNQYXRoGAggASgJEhIKCmFMb2NhbFBhdGgY",
            "CSABKAkSFAoMYURvd25sb2FkVXJsGAogASgJEhUKDWFUaHVtYm5haWxVcmwY",
            "CyABKAkSDQoFYURhdGEYDCABKAwSDQoFYVBhdGgYDSABKAkSDwoHYVBhcmVu",
            "dBgOIAEoCRIMCgRhVXJsGA8gASgJEhAKCGlzRGVsZXRlGBAgASgIEiMKCnN0",
            "YXRlVmFsdWUYESABKA4yDy5JTUJBcHAuQ29udHJvbBIUCgxoYXNDYW5JbXBv",
            "cnQYEiABKAgiTAoHQ29udHJvbBIRCg1TdGF0ZVZhbHVlT2ZmEAASEAoMU3Rh",
            "dGVWYWx1ZU9uEAESHAoPU3RhdGVWYWx1ZU1peGVkEP///////////wEiZgoQ",
            "SU1CU2FmYXJpSGlzdG9yeRIOCgZzVGl0bGUYASABKAkSDAoEc1VSTBgCIAEo",
            "CRITCgtzVmlzaXRDb3VudBgDIAEoBRINCgVzRGF0ZRgEIAEoAxIQCghzRGF0",
            "ZVN0chgFIAEoCSKGAgoMSU1CVm9pY2VNYWlsEg4KBnZSb3dpZBgBIAEoBRIS",
            "Cgp2UmVtb3RlVWlkGAIgASgFEg0KBXZEYXRlGAMgASgDEg4KBnZUb2tlbhgE",
            "IAEoCRIPCgd2U2VuZGVyGAUgASgJEhQKDHZDYWxsYmFja051bRgGIAEoCRIR",
            "Cgl2RHVyYXRpb24YByABKAUSEwoLdkV4cGlyYXRpb24YCCABKAUSFAoMdlRy",
            "YXNoZWREYXRlGAkgASgDEg4KBnZGbGFncxgKIAEoBRIMCgR2VXJsGAsgASgJ",
            "Eg0KBXZQYXRoGAwgASgJEhEKCXZSZWNlaXZlchgNIAEoCRIOCgZ2TGFiZWwY",
            "DiABKAkivAgKDElNQk5vdGVHcm91cBIOCgZnVGl0bGUYASABKAkSEgoKZ0lk",
            "ZW50aWZlchgCIAEoCRIZChFnQWNjb3VudElkZW50aWZlchgDIAEoCRIgCglu",
            "b3RlR3JvdXAYZCADKAsyDS5JTUJOb3RlR3JvdXASIAoEbm90ZRhlIAMoCzIS",
            "LklNQk5vdGVHcm91cC5Ob3RlGqgHCgROb3RlEg4KBm5UaXRsZRgBIAEoCRIQ",
            "CghuU25pcHBldBgCIAEoCRINCgVuRGF0YRgDIAEoDBITCgtuSWRlbnRpZmll",
            "chgEIAEoCRIZChFuQXR0YWNoSWRlbnRpZmllchgFIAEoCRITCgtuQ3JlYXRl",
            "RGF0ZRgGIAEoAxITCgtuTW9kaWZ5RGF0ZRgHIAEoAxIPCgdlbmNyeXB0GAgg",
            "ASgIEjEKCmF0dGFjaG1lbnQYZCADKAsyHS5JTUJOb3RlR3JvdXAuTm90ZS5B",
            "dHRhY2htZW50GtAFCgpBdHRhY2htZW50EhEKCWFNZWRpYVpQSxgBIAEoBRIR",
            "CglhRmlsZVNpemUYAiABKAUSKgoiYUltYWdlQ2xhc3NpZmljYXRpb25TdW1t",
            "YXJ5VmVyc2lvbhgDIAEoBRIXCg9hU3VtbWFyeVZlcnNpb24YBCABKAUSEwoL",
            "YVNpemVIZWlnaHQYBSABKAUSEgoKYVNpemVXaWR0aBgGIAEoBRIQCghhVHlw",
            "ZVVUSRgHIAEoCRIQCghhU3VtbWFyeRgIIAEoCRIOCgZhVGl0bGUYCSABKAkS",
            "FQoNYUNyZWF0aW9uRGF0ZRgKIAEoAxITCgthSWRlbnRpZmllchgLIAEoCRIU",
            "CgxhT3JpZW50YXRpb24YDCABKAUSEQoJYUR1cmF0aW9uGA0gASgDEhYKDmFN",
            "ZXJnZUFibGVEYXRhGA4gASgMEjMKBmFNZWRpYRhkIAEoCzIjLklNQk5vdGVH",
            "cm91cC5Ob3RlLkF0dGFjaG1lbnQuTWVkaWESQAoMcHJlVmlld0ltYWdlGGUg",
            "AygLMiouSU1CTm90ZUdyb3VwLk5vdGUuQXR0YWNobWVudC5QcmV2aWV3SW1h",
            "Z2UaaAoFTWVkaWESDgoGbVRpdGxlGAEgASgJEhMKC21JZGVudGlmaWVyGAIg",
            "ASgJEhcKD21JZGVudGlmaWVyUGF0aBgDIAEoCRISCgptTG9jYWxQYXRoGAQg",
            "ASgJEg0KBW1QYXRoGAUgASgJGqsBCgxQcmV2aWV3SW1hZ2USGQoRcFNjYWxl",
            "d2hlbkRyYXdpbmcYASABKAUSDwoHcEhlaWdodBgCIAEoBRIOCgZwV2lkdGgY",
            "AyABKAUSDgoGcHNjYWxlGAQgASgFEhMKC3BJZGVudGlmaWVyGAUgASgJEhcK",
            "D3BJZGVudGlmaWVyUGF0aBgGIAEoCRISCgpwTG9jYWxQYXRoGAcgASgJEg0K",
            "BXBQYXRoGAggASgJIowBCg1JTUJMYWJlbFZhbHVlEg0KBWxhYmVsGAEgASgJ",
            "Eg0KBXZhbHVlGAIgASgJEgwKBHR5cGUYAyABKAkSDAoEdXNlchgEIAEoCRIO",
            "CgZkYXRhSWQYBSABKAUSEQoJbGFiZWxUeXBlGAYgASgFEgwKBGRhdGEYByAB",
            "KAwSEAoIaXNEZWxldGUYCCABKAgiLwoMSWRlbmZpdGlmaWVyEhAKCGlkU3Ry",
            "aW5nGAEgASgJEg0KBWlkSW50GAIgASgFIpUBChBBdHRhY2htZW50RGV0YWls",
            "EgwKBGFkSWQYASABKAUSDwoHYWRSb3dJRBgCIAEoBRIOCgZhZFR5cGUYAyAB",
            "KAUSDgoGYWROYW1lGAQgASgJEhIKCmFkRmlsZVBhdGgYBSABKAkSDgoGYWRE",
            "YXRlGAYgASgDEg4KBmFkU2l6ZRgHIAEoAxIOCgZhZFBhdGgYCCABKAkifwoL",
            "SU1CQm9va21hcmsSDAoEbmFtZRgBIAEoCRIQCghpc0ZvbGRlchgCIAEoCBIL",
            "CgN1cmwYAyABKAkSDgoGcGFyZW50GAQgASgMEhAKCHBvc2l0aW9uGAUgASgD",
            "EhMKC2Jvb2tNYXJrc0lkGAYgASgJEgwKBHV1aWQYByABKAkiOwoQSU1CTWVk",
            "aWFQbGF5bGlzdBINCgVwTmFtZRgBIAEoCRIYCgVtZWRpYRgCIAMoCzIJLklN",
            "Qk1lZGlhIlsKC0lNQlJlbWluZGVyEiQKCXJlbWluZGVycxgBIAMoCzIRLklN",
            "QlJlbWluZGVyRXZlbnQSJgoLY29sbGVjdGlvbnMYAiADKAsyES5JTUJSZW1p",
            "bmRlckdyb3VwIpQDChBJTUJSZW1pbmRlckV2ZW50EhAKCHRpbWVab25lGAEg",
            "ASgJEg0KBXBHdWlkGAIgASgJEhAKCHByaW9yaXR5GAMgASgFEhAKCGRlc2Ny",
            "aWJlGAQgASgJEg8KB2R1ZURhdGUYBSABKAMSFwoPZHVlRGF0ZUlzQWxsRGF5",
            "GAYgASgIEhEKCXN0YXJ0RGF0ZRgHIAEoAxIPCgdlbmREYXRlGAggASgDEhkK",
            "EXN0YXJ0RGF0ZUlzQWxsRGF5GAkgASgIEioKCnJlY3VycmVuY2UYCiABKAsy",
            "Fi5JTUJSZW1pbmRlclJlY3VycmVuY2USFQoNdGl0bGVEb2N1bWVudBgLIAEo",
            "DBIVCg1ub3Rlc0RvY3VtZW50GAwgASgMEiYKDHJlbWluZGVyQmFzZRgNIAEo",
            "CzIQLklNQlJlbWluZGVyQmFzZRIhCgZhbGFybXMYDiADKAsyES5JTUJSZW1p",
            "bmRlckFsYXJtEhgKEG1vZGlmaWVkUHJvcGVydHkYDyABKAUSEwoLc2VxdWVu",
            "Y2VOdW0YECABKAUiXAoQSU1CUmVtaW5kZXJHcm91cBINCgVjb2xvchgBIAEo",
            "CRIRCgljb2xvckRhdGEYAiABKAwSJgoMcmVtaW5kZXJCYXNlGAMgASgLMhAu",
            "SU1CUmVtaW5kZXJCYXNlIlIKD0lNQlJlbWluZGVyQmFzZRINCgV0aXRsZRgB",
            "IAEoCRIMCgRndWlkGAIgASgJEg0KBW9yZGVyGAMgASgFEhMKC2NyZWF0ZWRE",
            "YXRlGAQgASgFIoIBChNJTUJSZW1pbmRlckxvY2F0aW9uEg8KB2FkZHJlc3MY",
            "ASABKAkSDQoFdGl0bGUYAiABKAkSEAoIbGF0aXR1ZGUYAyABKAMSEQoJbG9u",
            "Z2l0dWRlGAQgASgDEg4KBnJhZGl1cxgFIAEoAxIWCg5yZWZlcmVuY2VGcmFt",
            "ZRgGIAEoAyKPAQoQSU1CUmVtaW5kZXJBbGFybRIOCgZvbkRhdGUYASABKAMS",
            "MAoSc3RydWN0dXJlZExvY2F0aW9uGAIgASgLMhQuSU1CUmVtaW5kZXJMb2Nh",
            "dGlvbhIRCglwcm94aW1pdHkYAyABKAUSJgoMcmVtaW5kZXJCYXNlGAQgASgL",
            "MhAuSU1CUmVtaW5kZXJCYXNlIokCChVJTUJSZW1pbmRlclJlY3VycmVuY2US",
            "DQoFdW50aWwYASABKAMSDAoEZnJlcRgCIAEoBRIQCghpbnRlcnZhbBgDIAEo",
            "BRIRCgl3ZWVrU3RhcnQYBCABKAUSEQoJc3BlY2lmaWVyGAUgASgJEhUKDWRh",
            "eXNPZlRoZVdlZWsYBiABKAwSFgoOZGF5c09mVGhlTW9udGgYByABKAwSFQoN",
            "ZGF5c09mVGhlWWVhchgIIAEoDBIXCg9tb250aHNPZlRoZVllYXIYCSABKAwS",
            "FAoMc2V0UG9zaXRpb25zGAogASgMEiYKDHJlbWluZGVyQmFzZRgLIAEoCzIQ",
            "LklNQlJlbWluZGVyQmFzZSLJBQoISU1CQWxhcm0SIAoYYWxhcm1CZWR0aW1l",
            "RG9Ob3REaXN0dXJiGAEgASgIEhQKDGFsYXJtRW5hYmxlZBgCIAEoCBIdChVh",
            "bGFybUxhc3RNb2RpZmllZERhdGUYAyABKAMSGgoSYWxhcm1EaXNtaXNzQWN0",
            "aW9uGAQgASgFEhEKCWFsYXJtSG91chgFIAEoBRIdChVhbGFybVNsZWVwU2No",
            "ZWR1bGVLZXkYBiABKAgSGQoRYWxhcm1BbGxvd3NTbm9vemUYByABKAgSGAoQ",
            "YWxhcm1EYXRhVmVyc2lvbhgIIAEoBRIhChlhbGFybUJlZHRpbWVEaXNtaXNz",
            "QWN0aW9uGAkgASgFEhgKEGFsYXJtQmVkdGltZUhvdXIYCiABKAUSFAoMYWxh",
            "cm1Jc1NsZWVwGAsgASgIEiEKGWFsYXJtVGltZUluQmVkVHJhY2tpbmdLZXkY",
            "DCABKAgSGgoSYWxhcm1CZWR0aW1lTWludXRlGA0gASgFEg8KB2FsYXJtSUQY",
            "DiABKAkSEgoKYXNvdW5kVHlwZRgPIAEoBRIUCgxhc291bmRWb2x1bWUYECAB",
            "KAUSFAoMYVNvdW5kVG9uZUlEGBEgASgJEhgKEHNvdW5kVmlicmF0aW9uSUQY",
            "EiABKAkSHgoWYWxhcm1PbmJvYXJkaW5nVmVyc2lvbhgTIAEoBRInCh9hbGFy",
            "bUJlZHRpbWVEb05vdERpc3R1cmJPcHRpb25zGBQgASgFEhIKCmFsYXJtVGl0",
            "bGUYFSABKAkSGwoTYWxhcm1SZXBlYXRTY2hlZHVsZRgWIAEoBRIYChBhbGFy",
            "bVBsYXlPcHRpb25zGBcgASgFEh0KFWFsYXJtU2xlZXBUcmFja2luZ0tleRgY",
            "IAEoCBITCgthbGFybU1pbnV0ZRgZIAEoBRIeChZhQWxhcm1LZWVwT2ZmVW50",
            "aWxEYXRlGBogASgDIuQCCghJTUJGaWxlcxILCgNmSWQYASABKAUSEwoLZlBh",
            "cmVudE5hbWUYAiABKAkSDQoFZlBhdGgYAyABKAkSDQoFZkljb24YBCABKAwS",
            "DQoFZk5hbWUYBSABKAkSDwoHZkZvcm1hdBgGIAEoBRIRCglmRGF0ZVRpbWUY",
            "ByABKAMSEgoKZkV4dGVuc2lvbhgIIAEoCRIRCglmTWltZVR5cGUYCSABKAkS",
            "DQoFZlNpemUYCiABKAMSDQoFZkRhdGEYCyABKAwSFQoNZlRodW1ibmFpbFVy",
            "bBgMIAEoCRIUCgxmRG93bmxvYWRVcmwYDSABKAkSJQoKc3RhdGVWYWx1ZRgO",
            "IAEoDjIRLklNQkZpbGVzLkNvbnRyb2wiTAoHQ29udHJvbBIRCg1TdGF0ZVZh",
            "bHVlT2ZmEAASEAoMU3RhdGVWYWx1ZU9uEAESHAoPU3RhdGVWYWx1ZU1peGVk",
            "EP///////////wFiBnByb3RvMw=="
        });
        // Convert.FromBase64String reads four characters per three output bytes, with = padding at
        // the end. A joined length that is not a multiple of four, or any character outside the
        // base64 alphabet, throws FormatException, which surfaces as a TypeInitializationException
        // on first use. The resulting bytes are the serialized file descriptor that
        // FromGeneratedCode parses.
        byte[] descriptorData = Convert.FromBase64String(descriptorText);

        // Each call here uses the seven-argument GeneratedClrTypeInfo constructor. Its arguments
        // are the CLR type, its parser, the C# property names in schema field order, the oneof
        // names (null here, so none), the nested enum types, the extensions (null) and the nested
        // message infos. Property names are paired with fields by position and resolved by
        // reflection, so renaming a generated property means changing its string here too. This
        // info has no enums or children and is passed below as the only nested type of
        // SELLEVEXInfo.
        GeneratedClrTypeInfo storageInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXInfo.Types.Storage), SELLEVEXInfo.Types.Storage.Parser,
            new string[] { "AvailableSize", "TotalSize", "StorageKind", "StoragePath", "StorageRootPath", "StorageDescription" },
            null, null, null, null);

        // Describes the Photo class nested inside SELLEVEXAlbum, with 26 property names. It also
        // declares one nested enum, Photo.Types.Control, which is registered through the enum
        // array so enum-typed fields such as StateValue can be mapped to a CLR enum. It is a leaf
        // message and is handed to the SELLEVEXAlbum entry as its only nested type.
        GeneratedClrTypeInfo photoInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXAlbum.Types.Photo), SELLEVEXAlbum.Types.Photo.Parser,
            new string[] { "PId", "PAlbumName", "PName", "PNameNoExe", "PUrl", "PDownloadUrl", "PThumbnailUrl", "PMimeType", "PSize", "PThumbnailSize", "PCreateTime", "PModifiedTime", "PWidth", "PHeight", "PData", "HasEdit", "IsVideo", "FromLibrary", "PPath", "IsLocalPhoto", "IsPhotoLibrary", "Continuous", "IsDelete", "StateValue", "HasCanImport", "PThumbnailId" },
            null, new Type[] { typeof(SELLEVEXAlbum.Types.Photo.Types.Control) }, null, null);

        // Holds a single property, ReminderName. It must be built before eventInfo, because the
        // nestedTypes array of eventInfo lists it first.
        GeneratedClrTypeInfo eventReminderInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXCalendarAccount.Types.Event.Types.Reminder), SELLEVEXCalendarAccount.Types.Event.Types.Reminder.Parser,
            new string[] { "ReminderName" },
            null, null, null, null);

        // This is the second nested message of Event. Its position after eventReminderInfo in the
        // nestedTypes array of eventInfo must match the order in which the schema declares the two
        // nested messages, because the library pairs them by index.
        GeneratedClrTypeInfo attendeesInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXCalendarAccount.Types.Event.Types.Attendees), SELLEVEXCalendarAccount.Types.Event.Types.Attendees.Parser,
            new string[] { "Id", "Name", "Email" },
            null, null, null, null);

        // Event is a middle-level type: it is nested inside SELLEVEXCalendarAccount and itself
        // nests Reminder and Attendees. It lists one enum, Event.Types.Control. Its last two
        // property names, Reminder and Attendess, are the properties for its nested-message
        // fields, and each name must match the generated property exactly as spelled.
        GeneratedClrTypeInfo eventInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXCalendarAccount.Types.Event), SELLEVEXCalendarAccount.Types.Event.Parser,
            new string[] { "EId", "EParentId", "EName", "EAccountName", "EDescription", "ELocation", "EStartTimeString", "EEndTimeString", "EUrl", "EStartTime", "EEndTime", "EFrequency", "EInterval", "EUntil", "ETimeZone", "EAllDay", "EWeekStartDay", "EByDayDays", "EByDayFreq", "EByMonth", "EBySetPos", "IsDelete", "StateValue", "HasCanImport", "Reminder", "Attendess" },
            null, new Type[] { typeof(SELLEVEXCalendarAccount.Types.Event.Types.Control) }, null,
            new GeneratedClrTypeInfo[] { eventReminderInfo, attendeesInfo });

        // This is the only nested message of SELLEVEXContact and is passed in that entry's
        // nestedTypes array. It declares no enums, so the enum argument is null.
        GeneratedClrTypeInfo contactAddressInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXContact.Types.Address), SELLEVEXContact.Types.Address.Parser,
            new string[] { "Label", "CountryCode", "Country", "State", "Region", "City", "Street", "PostalCode", "DataId", "LabelType", "AllAddress", "IsDelete" },
            null, null, null, null);

        // Describes the History class nested inside SELLEVEXCallContact, with 21 property names
        // and one enum, History.Types.Control. Like the other leaves, it passes null for nested
        // types, so the schema must declare no messages inside History.
        GeneratedClrTypeInfo historyInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXCallContact.Types.History), SELLEVEXCallContact.Types.History.Parser,
            new string[] { "HId", "HName", "HPhoneNumber", "HDate", "HDateString", "HTimeString", "HDateTimeString", "HType", "HDuration", "HFalgs", "HRead", "HAnswered", "HZoriginated", "HZOpt", "HDisconnectedReason", "HCountryCode", "HDateBytes", "IsDelete", "StateValue", "HasCanImport", "HasVideo" },
            null, new Type[] { typeof(SELLEVEXCallContact.Types.History.Types.Control) }, null, null);

        // Starts the IMBSMSChat chain, whose types carry a different prefix from the SELLEVEX
        // ones. It is the first of the two nested types of IMBSMSChat and sits ahead of
        // messageInfo in that array.
        GeneratedClrTypeInfo chatPhoneInfo = new GeneratedClrTypeInfo(typeof(IMBSMSChat.Types.ChatPhone), IMBSMSChat.Types.ChatPhone.Parser,
            new string[] { "PhoneName" },
            null, null, null, null);

        // This is the first nested type of IMBSMSChat.Message. It has three properties and no
        // enums.
        GeneratedClrTypeInfo messageAddressInfo = new GeneratedClrTypeInfo(typeof(IMBSMSChat.Types.Message.Types.Address), IMBSMSChat.Types.Message.Types.Address.Parser,
            new string[] { "AType", "ACharset", "ANumber" },
            null, null, null, null);

        // This is the deepest type in the file, four levels down: IMBSMSChat, then Message, then
        // Attachment, then Random. It is built before messageAttachmentInfo, which nests it, and
        // that in turn is built before messageInfo.
        GeneratedClrTypeInfo randomInfo = new GeneratedClrTypeInfo(typeof(IMBSMSChat.Types.Message.Types.Attachment.Types.Random), IMBSMSChat.Types.Message.Types.Attachment.Types.Random.Parser,
            new string[] { "Value" },
            null, null, null, null);

        // Attachment both declares an enum (Control) and nests Random, so both the enum and
        // nestedTypes arguments are filled. Detail and Random are the last two properties and
        // correspond to the last two fields of the schema message.
        GeneratedClrTypeInfo messageAttachmentInfo = new GeneratedClrTypeInfo(typeof(IMBSMSChat.Types.Message.Types.Attachment), IMBSMSChat.Types.Message.Types.Attachment.Parser,
            new string[] { "ASeq", "ACharset", "APartId", "APartName", "ACt", "ACid", "ACl", "AText", "AName", "AUrl", "APath", "AUtiName", "ADate", "AData", "ASize", "ADownloadUrl", "IsDelete", "StateValue", "HasCanImport", "Detail", "Random" },
            null, new Type[] { typeof(IMBSMSChat.Types.Message.Types.Attachment.Types.Control) }, null,
            new GeneratedClrTypeInfo[] { randomInfo });

        // Message carries 33 property names. Its nestedTypes array lists messageAddressInfo before
        // messageAttachmentInfo, and that order must follow the schema's declaration order.
        // Swapping the two would pair each nested descriptor with the wrong CLR type and parser.
        GeneratedClrTypeInfo messageInfo = new GeneratedClrTypeInfo(typeof(IMBSMSChat.Types.Message), IMBSMSChat.Types.Message.Parser,
            new string[] { "MId", "MChatId", "MStatus", "MKindType", "MType", "MName", "MAddress", "MRead", "MDate", "MReadDate", "MService", "MNewChatRowID", "MNewHandRowID", "MSubject", "HasDelivered", "HasAttachments", "HasRead", "HasSent", "MAccountLogin", "IsDelete", "StateValue", "HasCanImport", "MBox", "MSubCs", "MVersion", "MPri", "MSize", "MTrId", "MSubName", "MCtt", "MMCls", "Address", "Attachment" },
            null, new Type[] { typeof(IMBSMSChat.Types.Message.Types.Control) }, null,
            new GeneratedClrTypeInfo[] { messageAddressInfo, messageAttachmentInfo });

        // This is the first of two leaf types nested in the note Attachment. It has five
        // properties and no enums.
        GeneratedClrTypeInfo noteMediaInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXNoteGroup.Types.Note.Types.Attachment.Types.Media), SELLEVEXNoteGroup.Types.Note.Types.Attachment.Types.Media.Parser,
            new string[] { "MTitle", "MIdentifier", "MIdentifierPath", "MLocalPath", "MPath" },
            null, null, null, null);

        // This is the second leaf type under the note Attachment and follows noteMediaInfo in its
        // parent's nestedTypes array. Its property names are resolved by reflection and must match
        // the generated property names exactly, including case.
        GeneratedClrTypeInfo previewImageInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXNoteGroup.Types.Note.Types.Attachment.Types.PreviewImage), SELLEVEXNoteGroup.Types.Note.Types.Attachment.Types.PreviewImage.Parser,
            new string[] { "PScalewhenDrawing", "PHeight", "PWidth", "Pscale", "PIdentifier", "PIdentifierPath", "PLocalPath", "PPath" },
            null, null, null, null);

        // Note Attachment declares no enums, so the enum argument is null while nestedTypes holds
        // Media and then PreviewImage. It sits two levels below SELLEVEXNoteGroup, inside Note.
        GeneratedClrTypeInfo noteAttachmentInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXNoteGroup.Types.Note.Types.Attachment), SELLEVEXNoteGroup.Types.Note.Types.Attachment.Parser,
            new string[] { "AMediaZPK", "AFileSize", "AImageClassificationSummaryVersion", "ASummaryVersion", "ASizeHeight", "ASizeWidth", "ATypeUTI", "ASummary", "ATitle", "ACreationDate", "AIdentifier", "AOrientation", "ADuration", "AMergeAbleData", "AMedia", "PreViewImage" },
            null, null, null,
            new GeneratedClrTypeInfo[] { noteMediaInfo, previewImageInfo });

        // This is the only nested type of SELLEVEXNoteGroup. Its final property name, Attachment,
        // belongs to the field holding instances of the nested Attachment message described just
        // above.
        GeneratedClrTypeInfo noteInfo = new GeneratedClrTypeInfo(typeof(SELLEVEXNoteGroup.Types.Note), SELLEVEXNoteGroup.Types.Note.Parser,
            new string[] { "NTitle", "NSnippet", "NData", "NIdentifier", "NAttachIdentifier", "NCreateDate", "NModifyDate", "Encrypt", "Attachment" },
            null, null, null,
            new GeneratedClrTypeInfo[] { noteAttachmentInfo });

        // This array lists the 28 top-level messages, in the order the schema declares them,
        // because FromGeneratedCode pairs descriptor messages with these infos by index. Entries
        // whose classes nest other messages pass the locals built above, and entries whose classes
        // declare enums list those enum types in declaration order. For example, SELLEVEXMedia
        // passes MediaType and then Control, so the first enum in its schema maps to MediaType.
        // Entries with neither pass null for both arguments.
        GeneratedClrTypeInfo[] messageTypes = new GeneratedClrTypeInfo[]
        {
            new GeneratedClrTypeInfo(typeof(SELLEVEXDevice), SELLEVEXDevice.Parser,
                new string[] { "Info", "Wifi", "Album", "Audio", "Video", "Ringtone", "Account", "Contact", "CallContact", "SmsChat", "Document", "Book", "Apk", "Zipped", "App", "SafariHistory", "VoiceMail", "Bookmark", "NoteGroup", "MPlaylist", "MusicVideo", "HomeVideo", "TvShow", "PodCast", "ITunesU", "VoiceMemo", "AudioBook", "Reminder", "Alarms", "SimContact", "SmsAttachment", "Files", "IsConnected", "Status", "HasSim" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXInfo), SELLEVEXInfo.Parser,
                new string[] { "Uuid", "VendorId", "ProductId", "DevName", "DevModel", "DevBaseband", "DevKernelVersion", "DevInternalVersion", "DevHardwareVersion", "DevVersion", "DevScreenResolution", "DevPhoneNumber", "DevIMEI", "DevRootPath", "DevPathDir", "DevIP", "DevSocketIP", "DevToken", "DevPlatform", "DevDeviceId", "DevServiceId", "DevAppVersion", "DevSerialNumber", "DevBrand", "DevBatteryLevel", "IsRoot", "IsWifiConnect", "IsRadarConnect", "IsPad", "IsGoogle", "IsGrant", "Port", "LocalPort", "RemotePort", "UpdateTime", "Storage" },
                null, null, null,
                new GeneratedClrTypeInfo[] { storageInfo }),
            new GeneratedClrTypeInfo(typeof(SELLEVEXWiFi), SELLEVEXWiFi.Parser,
                new string[] { "TokenKey", "QrCodeImage", "Name", "Password", "StateValue", "IsDelete", "HasCanImport", "HasVisible" },
                null, new Type[] { typeof(SELLEVEXWiFi.Types.Control) }, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXAlbum), SELLEVEXAlbum.Parser,
                new string[] { "AId", "AalbumId", "AName", "AParent", "ACount", "IsUnknow", "HasMusicVideos", "HasMovies", "HasMusic", "HasSongs", "HasAppAlbum", "HasHiddenAlbum", "HasCanDelete", "HasCanImport", "HasCanDeleteBucket", "StateValue", "IsDelete", "Photo" },
                null, new Type[] { typeof(SELLEVEXAlbum.Types.Control) }, null,
                new GeneratedClrTypeInfo[] { photoInfo }),
            new GeneratedClrTypeInfo(typeof(SELLEVEXMedia), SELLEVEXMedia.Parser,
                new string[] { "MId", "MAlbumId", "Type", "MParent", "MName", "MNameNoExe", "MSinger", "MAlbum", "MGenre", "MBucketName", "MUrl", "MDownloadUrl", "MThumbnailUrl", "MSize", "MCreateTime", "MModifiedTime", "MDuration", "MData", "MPath", "MBitRate", "MSampleRate", "MChannels", "MArtwork", "MTrackChannels", "MYear", "IsDelete", "StateValue", "HasCanImport", "MWidth", "MHeight" },
                null, new Type[] { typeof(SELLEVEXMedia.Types.MediaType), typeof(SELLEVEXMedia.Types.Control) }, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXCalendarAccount), SELLEVEXCalendarAccount.Parser,
                new string[] { "CaId", "CaRowId", "CaName", "CaAccountName", "CaAccountType", "CaColorComponents", "StateValue", "IsDelete", "HasCanImport", "Event" },
                null, new Type[] { typeof(SELLEVEXCalendarAccount.Types.Control) }, null,
                new GeneratedClrTypeInfo[] { eventInfo }),
            new GeneratedClrTypeInfo(typeof(SELLEVEXContact), SELLEVEXContact.Parser,
                new string[] { "CId", "CRawId", "HasImage", "Type", "IsDelete", "StateValue", "HasCanImport", "CHeadImage", "CFullName", "CNickName", "CFirstName", "CFirstNameYomi", "CLastName", "CLastNameYomi", "CLastNamePron", "CLastNameMaiden", "CMiddleName", "CMiddleNameYomi", "CPrefix", "CSuffix", "CCompany", "CCompanyYomi", "CDepartment", "CJob", "CNote", "CDisplayType", "CPhoneNumber", "CEmail", "CAddress", "CBirthday", "CDate", "CRelation", "CWebsite", "CIM", "CIMs" },
                null, new Type[] { typeof(SELLEVEXContact.Types.Control) }, null,
                new GeneratedClrTypeInfo[] { contactAddressInfo }),
            new GeneratedClrTypeInfo(typeof(SELLEVEXCallContact), SELLEVEXCallContact.Parser,
                new string[] { "CcCount", "CcName", "CcPhoneNumber", "StateValue", "IsDelete", "HasCanImport", "History" },
                null, new Type[] { typeof(SELLEVEXCallContact.Types.Control) }, null,
                new GeneratedClrTypeInfo[] { historyInfo }),
            new GeneratedClrTypeInfo(typeof(IMBSMSChat), IMBSMSChat.Parser,
                new string[] { "CType", "CId", "CName", "CLastName", "CLastTime", "CRecipients", "CMessageCount", "CHeaderImage", "CDate", "CRowId", "IsExistRow", "CChatIndentifier", "StateValue", "IsDelete", "HasCanImport", "ChatPhone", "SmsMessage" },
                null, new Type[] { typeof(IMBSMSChat.Types.Control) }, null,
                new GeneratedClrTypeInfo[] { chatPhoneInfo, messageInfo }),
            new GeneratedClrTypeInfo(typeof(SELLEVEXDocument), SELLEVEXDocument.Parser,
                new string[] { "DName", "DParentName", "DFilePath", "DFileExtension", "DFileType", "DMimeType", "DDownloadUrl", "DImage", "DCreateTime", "DModifiedTime", "DFileSize", "HasDocFile", "DData", "DPath", "DUrl", "IsDelete", "StateValue", "DPackageName", "DVersion", "HasCanImport" },
                null, new Type[] { typeof(SELLEVEXDocument.Types.Control) }, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXApp), SELLEVEXApp.Parser,
                new string[] { "AId", "AFlage", "AVersionCode", "ASize", "AName", "APackageName", "AVersion", "ASrcPath", "ALocalPath", "ADownloadUrl", "AThumbnailUrl", "AData", "APath", "AParent", "AUrl", "IsDelete", "StateValue", "HasCanImport" },
                null, new Type[] { typeof(SELLEVEXApp.Types.Control) }, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXSafariHistory), SELLEVEXSafariHistory.Parser,
                new string[] { "STitle", "SURL", "SVisitCount", "SDate", "SDateStr" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXVoiceMail), SELLEVEXVoiceMail.Parser,
                new string[] { "VRowid", "VRemoteUid", "VDate", "VToken", "VSender", "VCallbackNum", "VDuration", "VExpiration", "VTrashedDate", "VFlags", "VUrl", "VPath", "VReceiver", "VLabel" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXNoteGroup), SELLEVEXNoteGroup.Parser,
                new string[] { "GTitle", "GIdentifer", "GAccountIdentifer", "NoteGroup", "Note" },
                null, null, null,
                new GeneratedClrTypeInfo[] { noteInfo }),
            new GeneratedClrTypeInfo(typeof(SELLEVEXLabelValue), SELLEVEXLabelValue.Parser,
                new string[] { "Label", "Value", "Type", "User", "DataId", "LabelType", "Data", "IsDelete" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(Idenfitifier), Idenfitifier.Parser,
                new string[] { "IdString", "IdInt" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(AttachmentDetail), AttachmentDetail.Parser,
                new string[] { "AdId", "AdRowID", "AdType", "AdName", "AdFilePath", "AdDate", "AdSize", "AdPath" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXBookmark), SELLEVEXBookmark.Parser,
                new string[] { "Name", "IsFolder", "Url", "Parent", "Position", "BookMarksId", "Uuid" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXMediaPlaylist), SELLEVEXMediaPlaylist.Parser,
                new string[] { "PName", "Media" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXReminder), SELLEVEXReminder.Parser,
                new string[] { "Reminders", "Collections" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXReminderEvent), SELLEVEXReminderEvent.Parser,
                new string[] { "TimeZone", "PGuid", "Priority", "Describe", "DueDate", "DueDateIsAllDay", "StartDate", "EndDate", "StartDateIsAllDay", "Recurrence", "TitleDocument", "NotesDocument", "ReminderBase", "Alarms", "ModifiedProperty", "SequenceNum" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXReminderGroup), SELLEVEXReminderGroup.Parser,
                new string[] { "Color", "ColorData", "ReminderBase" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXReminderBase), SELLEVEXReminderBase.Parser,
                new string[] { "Title", "Guid", "Order", "CreatedDate" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXReminderLocation), SELLEVEXReminderLocation.Parser,
                new string[] { "Address", "Title", "Latitude", "Longitude", "Radius", "ReferenceFrame" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXReminderAlarm), SELLEVEXReminderAlarm.Parser,
                new string[] { "OnDate", "StructuredLocation", "Proximity", "ReminderBase" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXReminderRecurrence), SELLEVEXReminderRecurrence.Parser,
                new string[] { "Until", "Freq", "Interval", "WeekStart", "Specifier", "DaysOfTheWeek", "DaysOfTheMonth", "DaysOfTheYear", "MonthsOfTheYear", "SetPositions", "ReminderBase" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXAlarm), SELLEVEXAlarm.Parser,
                new string[] { "AlarmBedtimeDoNotDisturb", "AlarmEnabled", "AlarmLastModifiedDate", "AlarmDismissAction", "AlarmHour", "AlarmSleepScheduleKey", "AlarmAllowsSnooze", "AlarmDataVersion", "AlarmBedtimeDismissAction", "AlarmBedtimeHour", "AlarmIsSleep", "AlarmTimeInBedTrackingKey", "AlarmBedtimeMinute", "AlarmID", "AsoundType", "AsoundVolume", "ASoundToneID", "SoundVibrationID", "AlarmOnboardingVersion", "AlarmBedtimeDoNotDisturbOptions", "AlarmTitle", "AlarmRepeatSchedule", "AlarmPlayOptions", "AlarmSleepTrackingKey", "AlarmMinute", "AAlarmKeepOffUntilDate" },
                null, null, null, null),
            new GeneratedClrTypeInfo(typeof(SELLEVEXFiles), SELLEVEXFiles.Parser,
                new string[] { "FId", "FParentName", "FPath", "FIcon", "FName", "FFormat", "FDateTime", "FExtension", "FMimeType", "FSize", "FData", "FThumbnailUrl", "FDownloadUrl", "StateValue" },
                null, new Type[] { typeof(SELLEVEXFiles.Types.Control) }, null, null)
        };

        // The empty dependency array means the descriptor imports no other proto file, so every
        // type referenced by its fields must be declared within these same bytes. The outer
        // GeneratedClrTypeInfo uses the three-argument constructor: no top-level enums (null), no
        // extensions (null), and the messages array. The library parses the bytes, builds the
        // message, field and enum descriptors, and links each to its CLR type and property by
        // position. A count or order mismatch pairs a descriptor with the wrong type or property,
        // or makes construction throw.
        descriptor = FileDescriptor.FromGeneratedCode(descriptorData, new FileDescriptor[0],
            new GeneratedClrTypeInfo(null, null, messageTypes));
    }
}
