/*
 * Checks a structure against size limits and checks login credentials. CheckLimits counts objects
 * against static defaults and, only when those are exceeded, tries once to replace them with
 * values from an encrypted license.txt next to the assembly before checking again. A successful
 * import sets a flag that skips further imports; a failed one is retried on the next check.
 * CheckLicense compares against fixed credential pairs with expiry times and remembers only a
 * positive result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Brinofen.Xml;

namespace MxFGrasshopper
{
   public static class LicenseHelper
   {
      /// <summary>
      /// The order matches the fields of the decrypted comma list, and LimitsCount is the number of
      /// fields expected.
      /// </summary>
      private enum LimitType
      {
         Members,
         LoadCombs,
         InternalObjects,
         Objects,
         LimitsCount
      }

      /// <summary>
      /// Defaults are used until ImportLimits overwrites them through TryParse.
      /// </summary>
      private static int _maxMembers = 100;
      private static int _maxLoadCombs = 50;
      private static int _maxSupportsOnMember = 10;
      private static int _maxObjects = 2000;

      /// <summary>
      /// Null means not yet checked; only a stored true stops the credentials from being evaluated
      /// again.
      /// </summary>
      private static bool? _isLicenseValid = null;
      private static bool _areLimitsImported = false;

      public static bool CheckLimits(Brinofen.Xml.Structure structure)
      {
         var objectsOnMember = new Dictionary<long, int>();

         // Counts supports per member id taken from nBase; TryGetValue yields 0 for the first
         // support on a member.
         foreach (var support in structure.ListSupports.Where(support => support.IsOnMember()))
         {
            objectsOnMember.TryGetValue(support.nBase, out int actualCount);
            objectsOnMember[support.nBase] = actualCount + 1;
         }

         var countOfMembers = structure.ListMembers.Count;
         // Load cases and load combinations are counted together against a single limit.
         var countOfLCombs = structure.ListLCases.Count + structure.ListLCombs.Count;

         int countOfAllObjects =
            structure.ListNodes.Count
            + countOfMembers
            + structure.ListMaterials.Count
            + structure.ListSections.Count
            + structure.ListSupports.Count
            + structure.ListLoads.Count
            + countOfLCombs
            + structure.ListReleases.Count
            + structure.ListRigidLinks.Count
            + structure.ListElasticFounds.Count;

         // The local function reads the static maxima when called, so the second call after an
         // import uses the imported values.
         bool IsWithinLimits()
         {
            return
               countOfMembers <= _maxMembers &&
               countOfLCombs <= _maxLoadCombs &&
               objectsOnMember.Values.All(x => x <= _maxSupportsOnMember) &&
               countOfAllObjects <= _maxObjects;
         }

         if (IsWithinLimits())
            return true;

         return ImportLimits() && IsWithinLimits();
      }

      public static bool CheckLicense(string username, string password)
      {
         if (_isLicenseValid == null || !_isLicenseValid.Value)
         {

            if (
               username == "demo" &&
               password == "<DEMO_PASSWORD_1>" && DateTime.Now <= new DateTime(2023, 10, 1))
            {
               _isLicenseValid = true;
            }
            else if (
               username == "demo" &&
               password == "<DEMO_PASSWORD_2>" && DateTime.Now <= new DateTime(2023, 11, 1))
            {
               _isLicenseValid = true;
            }
            else if (
               username == "demo" &&
               password == "<DEMO_PASSWORD_3>" && DateTime.Now <= new DateTime(2024, 1, 1))
            {
               _isLicenseValid = true;
            }
            else
            {
               _isLicenseValid = false;
            }
         }

         return _isLicenseValid.Value;
      }

      private static bool ImportLimits()
      {
         bool returnValue = true;

         if (_areLimitsImported)
            return true;

         try
         {
            //try to import local encrypted limits file
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(directory))
               return false;

            string filePath = System.IO.Path.Combine(directory, "license.txt");
            if (!File.Exists(filePath))
               return false;

            string fileContent = File.ReadAllText(filePath);

            string[] limits = Brinofen.EncryptionUtils.Decrypt(fileContent).Split(',');
            if (limits.Length != (int)LimitType.LimitsCount)
               return false;

            // The non-short-circuit & runs all four TryParse calls. A field that fails to parse
            // sets its maximum to 0 and leaves _areLimitsImported false, so the next check tries
            // the import again.
            return _areLimitsImported =
               returnValue &
               int.TryParse(limits[(int)LimitType.Members], out _maxMembers) &
               int.TryParse(limits[(int)LimitType.LoadCombs], out _maxLoadCombs) &
               int.TryParse(limits[(int)LimitType.InternalObjects], out _maxSupportsOnMember) &
               int.TryParse(limits[(int)LimitType.Objects], out _maxObjects);

         }
         catch (Exception)
         {
            // Any exception, such as an unreadable file or failed decryption, leaves the limits
            // unimported so a later check can retry.
            return false;  //file not exists, etc.
         }
      }
   }
}
