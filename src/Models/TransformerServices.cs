/*
 * Turns payment files from two sources into Payment objects. For Walley, CSV files are fetched
 * over SFTP into a local folder that mirrors the remote tree. Files that sit under a
 * currency-named subfolder are then removed from the server. Each CSV is later read and its rows
 * are folded into one payment per invoice number. For BGMax, fixed-width lines are scanned in
 * order: the opening record's date is applied to the payments that follow it, and extra-reference
 * and information records attach to the most recent payment record. Both SFTP steps read the same
 * Walley profile from global settings.
 */
using System;
using System.Collections.Generic;
using CsvHelper;
using CsvHelper.Configuration.Attributes;
using CalvaFen.Enums;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;
using BELNOLIO.Logging;
using CalvaFen.Helpers;
using WinSCP;
using Defs = CalvaFen.Defs;

namespace CalvaFen.Models
{
    /// <summary>
    /// Column mapping for Walley CSV rows, matched by header text. Dates are parsed with the
    /// reader's sv-SE culture, while Amount is kept as a string and parsed later.
    /// </summary>
    public class WalleyCsvModel
    {
		[Name("Customer Number")]
		public string CustomerNumber { get; set; }

		[Name("First Name")]
		public string FirstName { get; set; }

		[Name("Last Name")]
		public string LastName { get; set; }

		[Name("Amount")]
		public string Amount { get; set; }

		[Name("Purchase Date")]
		public DateTime PurchaseDate { get; set; }

		[Name("Transaction Date")]
		public DateTime TransactionDate { get; set; }

		[Name("Order Number")]
		public string OrderNumber { get; set; }

		[Name("Invoice Number")]
		public string InvoiceNumber { get; set; }

		[Name("Type")]
		public string Type { get; set; }

		[Name("Settlement Date")]
		public DateTime SettlementDate { get; set; }
	}

	public class PaymentsFromFileResult
    {
		/// <summary>
		/// In Execute this is the same list of paths that was passed in.
		/// </summary>
		public List<string> FilesForArchiving { get; set; }
	}

	public class SftpProfile
    {
		public string Vendor { get; set; }
		public string Hostname { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
	}


    public class WalleyTransformer : Transformer, ISftpConnector
    {
		public const string Origin = "Walley";

		public void DownloadFilesFromFtp()
		{
			// Each tuple holds the escaped remote path and the local path. Only downloaded files
			// under a currency folder are listed, so cleanup deletes only those from the server.
			var filePaths = DownloadFiles();

			CleanUpDownloadedFiles(filePaths);
		}

		public (List<Payment>, PaymentsFromFileResult) Execute(List<string> paths)
		{
			List<Payment> payments = new List<Payment>();
			PaymentsFromFileResult result = new PaymentsFromFileResult();

			LogController.Instance.ItemInfo("Läser in Walley-fil");
			foreach (var path in paths)
			{
				payments.AddRange(CreatePayments(path));
			}
			// All input paths are handed back for archiving, whether or not they produced any
			// payments.
			result.FilesForArchiving = paths;


			return (payments, result);
		}

		public List<Payment> CreatePayments(string filename)
		{
			List<Payment> payments = new List<Payment>();

			LogController.Instance.ItemInfo("Läser in fil: " + filename);
			IList<WalleyCsvModel> csvPayments;
			using (StreamReader sourceFile = new StreamReader(filename, Encoding.UTF8))
			{
				using (var cs = new CsvReader(sourceFile, new System.Globalization.CultureInfo("sv-SE"), false))
				{
					csvPayments = cs.GetRecords<WalleyCsvModel>().ToList();
				}
			}

			// Each invoice number yields exactly one Payment, and all of its rows of every Type
			// are merged into it.
			var paymentsPerInvoice = csvPayments.GroupBy(x => x.InvoiceNumber);
			// The currency comes from the folder name after the Walley folder. When no valid ISO
			// code is found, the payment falls back to SEK.
			string currency = GetCurrencyForFile(filename);

			foreach (var paymentsInInvoice in paymentsPerInvoice)
            {
				// The sign of the net sum decides the reference type. For example, Purchase 100.00
				// plus Service fee -5.00 nets 95, which gives OCR, while a net of zero or less
				// gives Credit.
				var overallAmount = paymentsInInvoice.Sum(x => decimal.Parse(x.Amount, CultureInfo.InvariantCulture));

				var payment = new Payment
				{
					Origin = Origin,
					PaymentDate = paymentsInInvoice.First().PurchaseDate, //Köpdatum
					OriginalReference = paymentsInInvoice.First().OrderNumber,
					TypeOfReference = (overallAmount > 0 ? ReferenceType.OCR : ReferenceType.Credit),
					Currency = currency ?? "SEK"
				};

                foreach (var paymentTypeGroups in paymentsInInvoice.GroupBy(x => x.Type))
                {
					//Type summarys
					var typeSum = paymentTypeGroups.Sum(x => decimal.Parse(x.Amount, CultureInfo.InvariantCulture));

                    // Each bucket is added as an absolute value, so the sign is carried only by
                    // TypeOfReference. In the example above, Amount becomes 100 and FeeAmount
                    // becomes 5. Any Type not listed here is left out of every amount.
                    switch (paymentTypeGroups.First().Type)
                    {
						case "Purchase":
							payment.Amount += Math.Abs(typeSum);
							break;
						case "Service fee, subject to VAT":
							payment.FeeAmount += Math.Abs(typeSum);
							break;
						case "SettlementVatCost":
							payment.TaxAmount += Math.Abs(typeSum);
							break;
						case "Transaction fee, subject to VAT":
							payment.FeeAmount += Math.Abs(typeSum);
							break;
						case "Credited customer fees":
							payment.FeeAmount += Math.Abs(typeSum);
							break;
					}
                }

				payments.Add(payment);
			}

			return payments;
		}

		private string GetCurrencyForFile(string filepath)
        {
			// Given C:\data\Walley\EUR\f.csv, the segment after Walley is EUR. When Walley is the
			// final segment, the index runs past the end and null is returned.
			var path = filepath.Split(Path.DirectorySeparatorChar).ToList();
			int index = path.IndexOf(Origin) + 1;

			// Not a subfolder so return null.
			if (path.Count <= index)
            {
				return null;
            }

            string currency = path[index];

			// The candidate codes are every ISO currency symbol among the specific cultures. A
			// folder name that is not one of them, such as a file name directly under Walley,
			// gives null.
			var currencies = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(x =>
			{
				RegionInfo region = new RegionInfo(x.Name);
				return region.ISOCurrencySymbol;
			}).Distinct().OrderBy(x => x).ToList();

			var foundCurrency = currencies.FirstOrDefault(x => x == currency);

			return foundCurrency;
		}

		public bool UsesSftp()
		{
			// The profile is matched by the enum member name of Walley. A missing profile, or any
			// blank credential, means no SFTP.
			var profile = Globals.Instance.Settings.SftpProfiles.FirstOrDefault(x => x.Vendor == Enum.GetName(typeof(Defs.Transformers), Defs.Transformers.Walley));

			if (profile == null) return false;

			return (!string.IsNullOrWhiteSpace(profile.Hostname) &&
					!string.IsNullOrWhiteSpace(profile.Username) &&
					!string.IsNullOrWhiteSpace(profile.Password));
		}

		public List<(string, string)> DownloadFiles()
		{
			try
			{
				var fileList = new List<(string, string)>();

				string commonDataDir = Globals.Instance.GetCommonDataDir();

				// Remote files are mirrored below this local folder, keeping their relative paths
				// so that currency subfolders survive.
				string localTempDir = Path.Combine(commonDataDir, Origin);
				string remoteDir = @"/";

				Directory.CreateDirectory(localTempDir);

				using (Session session = new Session())
				{

					// Connect
					session.Open(this.GetSftpConfig());
					// Directories are enumerated too, recursively, so that matching local folders
					// can be created.
					EnumerationOptions eo = (WinSCP.EnumerationOptions.EnumerateDirectories | WinSCP.EnumerationOptions.AllDirectories);

					// Get all files recursively
					var results =
							from fileInfo in
								session.EnumerateRemoteFiles(remoteDir, null, eo)
							select new
							{
								LocalPath = RemotePath.TranslateRemotePathToLocal(fileInfo.FullName, remoteDir, localTempDir),
								RemotePath = fileInfo.FullName,
								fileInfo.IsDirectory
							};

					foreach (var result in results)
					{
						if (result.IsDirectory)
						{
							if (!Directory.Exists(result.LocalPath))
							{
								Directory.CreateDirectory(result.LocalPath);
							}

							continue;
						}
						else
						{
							LogController.Instance.ItemInfo($"Laddar hem fil {result.RemotePath}...");

							//Alla filnamn innehåller parenteser som krockar med filmasken i DirectoryInfo.GetFiles().
							var remotePath = WinSCP.RemotePath.EscapeFileMask(result.RemotePath);
							// The currency check runs on the local path, which contains the Walley
							// folder name that GetCurrencyForFile searches for.
							bool hasCurrency = !string.IsNullOrEmpty(GetCurrencyForFile(result.LocalPath));

							var transferResult = session.GetFiles(remotePath, result.LocalPath);
							if (!transferResult.IsSuccess)
							{
								LogController.Instance.ItemError($"Gick ej att ladda hem fil {result.RemotePath}: {transferResult.Failures[0].Message}");
							}
							else if (hasCurrency)
							{
								// The escaped mask is stored so that RemoveFiles later matches the
								// literal file name.
								fileList.Add((remotePath, result.LocalPath));
							}
						}
					}
				}

                return fileList;
			}
			catch(Exception ex)
            {
				LogController.Instance.ItemError($"Fel: {ex}");
                // Any failure, including a missing profile in GetSftpConfig, yields an empty list,
                // so the following cleanup removes nothing.
                return new List<(string, string)>();
			}
		}

		/// <summary>
		/// A separate session is opened. Any exception stops the remaining deletions and is logged
		/// only as a general message.
		/// </summary>
		public void CleanUpDownloadedFiles(List<(string, string)> filePaths)
		{
			try
			{
				using (Session session = new Session())
				{
					session.Open(this.GetSftpConfig());

					foreach (var path in filePaths)
					{
						string serverPath = path.Item1;

						session.RemoveFiles(serverPath);
					}
				}
			}
			catch (Exception)
			{
				LogController.Instance.ItemError("Gick ej att städa bort filerna.");
			}
		}

		public SessionOptions GetSftpConfig()
		{
			// First throws when no Walley profile exists. UsesSftp performs the same lookup
			// without throwing.
			var profile = Globals.Instance.Settings.SftpProfiles.First(x => x.Vendor == Enum.GetName(typeof(Defs.Transformers), Defs.Transformers.Walley));

			SessionOptions sessionOptions = new SessionOptions
			{
				Protocol = Protocol.Sftp,
				HostName = profile.Hostname,
				UserName = profile.Username,
				Password = profile.Password,
				SshHostKeyFingerprint = "ssh-rsa 2048 cEs52JGShfhNvCbLVtx6OI9EZ/MdH1qEwwf9/BotWaM=",
			};

			return sessionOptions;
		}
	}



    /// <summary>
    /// Parses BGMax fixed-width records. The record type is in columns 1-2, and other fields sit at
    /// fixed 1-based positions read with GetTextPart.
    /// </summary>
    public class BGMaxTransformer : Transformer
    {
        public const int TI_PT_OPPNINGSPOST = 1;
        public const int TI_PT_BETALNING = 20;
        public const int TI_PT_EXTRA_REF = 22;
        public const int TI_PT_INFORMATION = 25;

        public BGMaxTransformer() : base()
        {
        }

        public override Payment[] CreatePaymentsFromLinesComma(string[] aLines)
        {
            try
            {
                List<Payment> paymentsList = new List<Payment>();
                Payment info = null;
                DateTime bDate = DateTime.Today;
                string origin = "BGMAX";
                int linenbr = 0;

                foreach(string line in aLines)
                {
                    linenbr++;
                    // A non-numeric type field throws. The exception is logged in the catch block
                    // and rethrown, so the whole file fails.
                    int rectype = Convert.ToInt16(line.GetTextPart(1, 2).Trim());
                    switch (rectype)
                    {
                        case TI_PT_OPPNINGSPOST:
                            // The date from the opening record applies to all later payment
                            // records. Until one appears, today's date is used.
                            bDate = DateTime.ParseExact(line.GetTextPart(25, 32), StringExtension.BGC_LONG_DATEFORMAT, System.Globalization.CultureInfo.InvariantCulture);
                            break;

                        case TI_PT_BETALNING:
                            info = new Payment();
                            info.Origin = origin;
                            info.PaymentDate = bDate;
                            info.OriginalReference = line.GetTextPart(13, 37).Trim();
                            string st = line.GetTextPart(38, 55);
                            // The amount is given in öre, so "000000000000012345" becomes 123.45.
                            info.Amount = Convert.ToDecimal(st) / 100;
                            // Payments of 0.10 or less are not added. However, info still points
                            // to them, so later 22 and 25 records update an object that is never
                            // returned.
                            if (info.Amount > 0.1M)
                                paymentsList.Add(info);
                            break;

                        case TI_PT_EXTRA_REF:
                            if (info == null)
                                break;
                            // When Reference is empty, the result starts with a space, for example
                            // " 12345".
                            info.Reference = info.Reference + " " + line.GetTextPart(13, 37).Trim();
                            break;

                        case TI_PT_INFORMATION:
                            if (info != null)
                            {
                                // Information text loses its whitespace and hyphens before being
                                // stored, and it is ignored until a payment record has been seen.
                                string str = line.GetTextPart(3, 52);
                                str = str.RemoveWhiteSpaceAndHyphen();

                                info.Information.Add(str);
                            }
                            break;

                        default:
                            break;
                    }
                }
                return paymentsList.ToArray();
            }
            catch (Exception e)
            {
                LogController.Instance.ItemError(e.Message, e);
                throw;
            }
        }
    }
}
