/*
 * Fetches the contacts of one Google account and maps each person record into a GoogleContactData
 * feed of EntryItem objects, stored in Contact. InitData blocks on GetAllContact, which looks the
 * account up by GoogleId, queries its contacts and passes the result to ConvertContact.
 * DownloadImage and AuthGetFileData form a separate path for contact photos. DownloadImage takes
 * the first link of each entry, downloads it into a cache folder and fills ImagePath.
 * AuthGetFileData then decodes each saved file, crops it to a centered square and re-encodes it as
 * JPEG bytes in ImageByte, after which the folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Google.AccountData.Contact;
using Core.Google.Data.DriveApi.ICommon;
using Core.Google.Data.DriveApi.model;
using Core.Google.Data.Model.contact;
using Core.Google.Model.AccountData.Contact.Components;
using Core.Google.Model.AccountData.RequestResult.Contact;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;
using System.Diagnostics;
using Utilities.AppTool;
using Utilities.FileOperation;
using Core.Google.Account;

namespace Core.Google.Data.QueryData
{
    public class GoogleAllContact : GoogleBase
    {
        /// <summary>
        /// Stays null until a query returns contacts, and keeps its old value when no account is
        /// found for GoogleId.
        /// </summary>
        public GoogleContactData Contact;

        public GoogleAllContact(String GoogleID) : base(GoogleID)
        {
            String.IsNullOrEmpty(GoogleID);
        }
        public void InitData()
        {
            this.IsLoadComplete = false;

            // Wait blocks until the contact query and conversion finish; IsLoadComplete is false
            // only during that time.
            GetAllContact().Wait();

            this.IsLoadComplete = true;
        }


        public async Task GetAllContact()
        {
            // The account is resolved through the shared AccountContainer by the id passed to the
            // constructor.
            var acc = AccountContainer.Instance.GetAccount(base.GoogleId);
            if (acc != null)
            {
                ContactData contactInfo = new ContactData(acc.AccountInfo);
                // Queries with a null argument; whatever the query returns goes straight to
                // ConvertContact.
                var result = await contactInfo.Query(null);
                Contact = ConvertContact(result);

            }
        }

        private GoogleContactData ConvertContact(ContactQueryResult data)
        {
            // A null result or one reporting no items yields null rather than an empty feed.
            if (data?.HasItem != true)
            {
                return null;
            }

            var googledata2 = new GoogleContactData()
            {
                feed = new Feed()
                {
                    entry = new List<EntryItem>(),
                },
            };

            // Each person record becomes one entry in the feed, in the order the query returned
            // them.
            foreach (var item in data.Contacts)
            {
                // Every list is created up front so the mapping below can add to it without null
                // checks, and consumers get empty lists for absent fields.
                var entry = new EntryItem()
                {
                    contactEvent = new List<ContactEvent>(),
                    contactIM = new List<ContactIM>(),
                    contactRelation = new List<ContactRelation>(),
                    contactUserDefinedField = new List<ContactUserDefinedField>(),
                    email = new List<EmailItem>(),
                    link = new List<LinkItem>(),
                    organization = new List<OrganizationItem>(),
                    phoneNumber = new List<PhoneNumberItem>(),
                    postalAddress = new List<Address>(),
                    website = new List<Website>(),
                    category = new List<CategoryItem>(),
                };
                googledata2.feed.entry.Add(entry);
                // Each source list is null-checked with ?. so a person lacking that field simply
                // leaves the matching list empty.
                item.addresses?.ForEach(ad =>
                {
                    var a1 = new Address()
                    {
                        city = new WrapValue()
                        {
                            t = ad.city,
                        },
                        country = new WrapValue()
                        {
                            t = ad.country,
                            code = ad.countryCode,
                        },
                        formattedAddress = new WrapValue()
                        {
                            t = ad.formattedValue
                        },
                        label = ad.formattedType,
                        pobox = new WrapValue()
                        {
                            t = ad.poBox
                        },
                        postcode = new WrapValue()
                        {
                            t = ad.postalCode
                        },
                        region = new WrapValue()
                        {
                            t = ad.region
                        },
                        rel = ad.type,
                        street = new WrapValue()
                        {
                            t = ad.streetAddress
                        },
                        neighborhood = new WrapValue()
                        {
                            t = ad.extendedAddress
                        }
                    };
                    entry.postalAddress.Add(a1);
                });
                // ContactBirthday is a single value, so with several birthdays the last one in the
                // list is the one kept.
                item.birthdays?.ForEach(b =>
                {
                    entry.contactBirthday = new ContactBirthday()
                    {
                        when = b.text,
                    };
                });
                item.emailAddresses?.ForEach(e =>
                {
                    var email = new EmailItem()
                    {
                        address = e.value,
                        label = e.formattedType,
                        rel = e.type
                    };
                    entry.email.Add(email);
                });
                item.events?.ForEach(e =>
                {
                    var contactEvent = new ContactEvent()
                    {
                        rel = e.formattedType,
                        when = new When()
                        {
                            startTime = e.date.ToString()
                        }
                    };
                    entry.contactEvent.Add(contactEvent);
                });
                item.imClients?.ForEach(i =>
                {
                    var contactIm = new ContactIM()
                    {
                        address = i.username,
                        protocol = i.protocol,
                        rel = i.formattedProtocol
                    };
                    entry.contactIM.Add(contactIm);
                });
                // contactName is a single value; with several name records the last one overwrites
                // the earlier ones.
                item.names?.ForEach(n =>
                {
                    entry.contactName = new ContactName()
                    {
                        firstName = new NameValue()
                        {
                            name = n.givenName,
                            yomi = n.givenName,
                        },
                        fullName = new NameValue()
                        {
                            name = n.displayName
                        },
                        lastName = new NameValue()
                        {
                            name = n.familyName,
                            yomi = n.phoneticFamilyName
                        },
                        middleName = new NameValue()
                        {
                            name = n.middleName,
                            yomi = n.phoneticMiddleName,
                        },
                        namePrefix = new NameValue()
                        {
                            name = n.honorificPrefix,
                        },
                        nameSuffix = new NameValue()
                        {
                            name = n.honorificSuffix
                        }
                    };
                });
                // As with names, only the last nickname survives.
                item.nicknames?.ForEach(n =>
                {
                    entry.contactNickName = new ContactNickName()
                    {
                        nickName = n.value,
                    };
                });
                item.organizations?.ForEach(o =>
                {
                    var organ = new OrganizationItem()
                    {
                        orgDepartment = new OrgDepartment()
                        {
                            orgDepartment = o.department,
                        },
                        orgName = new OrgName()
                        {
                            orgName = o.name,
                        },
                        orgTitle = new OrgTitle()
                        {
                            orgTitle = o.title
                        }
                    };
                    entry.organization.Add(organ);
                });
                item.phoneNumbers?.ForEach(p =>
                {
                    var phone = new PhoneNumberItem()
                    {
                        label = p.type,
                        phoneNumber = p.value,
                        rel = p.formattedType
                    };
                    entry.phoneNumber.Add(phone);
                });
                // Photo URLs become links; DownloadImage later downloads only the first link of
                // each entry.
                item.photos?.ForEach(p =>
                {
                    var link = new LinkItem()
                    {
                        href = p.url
                    };
                    entry.link.Add(link);
                });
                item.relations?.ForEach(r =>
                {
                    var relation = new ContactRelation()
                    {
                        label = r.type,
                        rel = r.formattedType,
                        t = r.person,
                    };
                    entry.contactRelation.Add(relation);
                });
                // SIP addresses are added to the same phoneNumber list as ordinary numbers, after
                // them.
                item.sipAddresses?.ForEach(s =>
                {
                    var phone = new PhoneNumberItem()
                    {
                        phoneNumber = s.value,
                        label = s.type,
                        rel = s.formattedType
                    };
                    entry.phoneNumber.Add(phone);
                });
                item.urls?.ForEach(u =>
                {
                    var website = new Website()
                    {
                        href = u.value,
                        label = u.type,
                        rel = u.formattedType
                    };
                    entry.website.Add(website);
                });
                item.userDefined?.ForEach(u =>
                {
                    var userdefined = new ContactUserDefinedField()
                    {
                        key = u.key,
                        value = u.value
                    };
                    entry.contactUserDefinedField.Add(userdefined);
                });
            }
            return googledata2;
        }

        /// <summary>
        /// Downloads the first linked image of each entry into the cache, then turns each
        /// downloaded file into cropped JPEG bytes on the entry.
        /// </summary>
        private void DownloadImage(List<EntryItem> googleList)
        {
            string tempPath = ApplicationTool.GetApplicationCachePath();
            IDownload handler = new GoogleContactHeadImageDownload();
            List<DownloadRequest> downloadRequestList = new List<DownloadRequest>();
            // The counter rises only for entries that have a link, so files are named href0.jpg,
            // href1.jpg and so on, without gaps.
            int i = 0;
            foreach (EntryItem entry in googleList)
            {
                if (entry.link != null && entry.link.Count > 0)
                {
                    DownloadRequest downloadRequest = new DownloadRequest();
                    downloadRequest.DownloadUrl = entry.link[0].href;
                    downloadRequest.SavePath = Path.Combine(tempPath, "GoogleCloud", "ContactImage", string.Format("href{0}.jpg", i++));
                    // ImagePath is set before the download, so the File.Exists check below decides
                    // whether bytes are actually read.
                    entry.ImagePath = downloadRequest.SavePath;
                    downloadRequestList.Add(downloadRequest);
                }
            }
            if (downloadRequestList.Count > 0)
            {
                Trace.TraceInformation("Download contact head img start.Count: " + downloadRequestList.Count);
                // DownloadData is called with the whole batch before any file is read.
                DownloadData(handler, downloadRequestList);
                foreach (EntryItem entry in googleList)
                {
                    if (!string.IsNullOrEmpty(entry.ImagePath) && File.Exists(entry.ImagePath))
                    {
                        entry.ImageByte = AuthGetFileData(entry.ImagePath);
                    }
                }
                Trace.TraceInformation("Download contact head img end.");
            }
            // The cache folder is deleted whether or not anything was downloaded, so ImagePath
            // values point at removed files afterwards; only ImageByte keeps the image.
            DirectoryTool.DeleteFolder(Path.Combine(tempPath, "GoogleCloud", "ContactImage"), null);
        }

        /// <summary>
        /// Decodes the image file, crops the largest centered square and returns it JPEG-encoded,
        /// or null when an IOException occurs; other exceptions are not caught here.
        /// </summary>
        private byte[] AuthGetFileData(string fileUrl)
        {
            byte[] imageByt = null;
            byte[] pixels = null;
            BitmapSource target = null;
            try
            {
                // FileShare.ReadWrite lets the file be opened even while another handle still has
                // it open for writing.
                using (FileStream fs = new FileStream(fileUrl, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    BitmapImage sourceImage = new BitmapImage();
                    sourceImage.BeginInit();
                    sourceImage.StreamSource = fs;
                    // Decoding at a width of 90 pixels shrinks the thumbnail while keeping its
                    // aspect ratio.
                    sourceImage.DecodePixelWidth = 90;
                    sourceImage.EndInit();
                    // When the decoded width still exceeds 90, the image is loaded again from the
                    // same stream without a decode width.
                    if (sourceImage.PixelWidth > 90)
                    {
                        sourceImage = new BitmapImage();
                        sourceImage.BeginInit();
                        sourceImage.StreamSource = fs;
                        sourceImage.EndInit();
                    }

                    Int32Rect cutRect = new Int32Rect();
                    // The shorter side sets the square size and the longer side is trimmed equally
                    // from both ends.
                    if (sourceImage.PixelWidth > sourceImage.PixelHeight)
                    {
                        // The difference is computed in integer arithmetic before the assignment,
                        // so a 90x60 image gives X = 15 with a 60x60 square, and an odd difference
                        // such as 91x60 rounds down to 15.
                        double X = (sourceImage.PixelWidth - sourceImage.PixelHeight) / 2;
                        cutRect.X = Convert.ToInt32(X);
                        cutRect.Y = 0;
                        cutRect.Width = Convert.ToInt32(sourceImage.PixelHeight);
                        cutRect.Height = Convert.ToInt32(sourceImage.PixelHeight);
                    }
                    else
                    {
                        double Y = (sourceImage.PixelHeight - sourceImage.PixelWidth) / 2;
                        cutRect.X = 0;
                        cutRect.Y = Convert.ToInt32(Y);
                        cutRect.Width = Convert.ToInt32(sourceImage.PixelWidth);
                        cutRect.Height = Convert.ToInt32(sourceImage.PixelWidth);
                    }

                    // Bytes per row of the cropped area; at 32 bits per pixel and a width of 60,
                    // the stride is 240, so pixels holds 60 x 240 = 14400 bytes.
                    int stride = sourceImage.Format.BitsPerPixel * cutRect.Width / 8;
                    pixels = new byte[cutRect.Height * stride];
                    sourceImage.CopyPixels(cutRect, pixels, stride, 0);
                    // The copied pixels are wrapped as a Bgr32 bitmap with the crop's width and
                    // height and the same stride.
                    target = BitmapSource.Create(cutRect.Width, cutRect.Height, 0, 0, PixelFormats.Bgr32, null, pixels, stride);
                    JpegBitmapEncoder bitmapEncoder = new JpegBitmapEncoder();
                    bitmapEncoder.Frames.Add(BitmapFrame.Create(target));
                    // Encoding into a MemoryStream yields the JPEG as a byte array without writing
                    // another file.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        bitmapEncoder.Save(ms);
                        imageByt = ms.ToArray();
                    }
                }
            }
            catch (IOException e)
            {
                Trace.TraceInformation("create contact head image fail+:" + e.ToString());
            }

            // Stays null when reading or decoding failed with an IOException.
            return imageByt;
        }

        public override void OnThreadPaused()
        {
        }
    }
}
