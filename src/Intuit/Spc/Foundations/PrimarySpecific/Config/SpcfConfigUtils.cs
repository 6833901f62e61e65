using System;
using System.Text.RegularExpressions;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Io;
using Intuit.Spc.Foundations.Primary.Config;

namespace Intuit.Spc.Foundations.PrimarySpecific.Config {
    /// <summary>
    /// Utility class for some code common to all configuration providers.
    /// </summary>
    public class SpcfConfigUtils {
        /// <summary>
        /// A placeholder has the form "$$m.&lt;name&gt;$$". The pattern below requires a non-empty
        /// name with no '$' in it.
        /// </summary>
        private const String ConstantPrefix = "$$m.";
        private const String ConstantPostfix = "$$";
        private const String DollarSignPattern = @"\$";
        private const String ConstantPattern = @"\$\$m\.[^$]+\$\$";

        /// <summary>
        /// Determines whether the input string is null or consists only of whitespace.
        /// </summary>
        /// <param name="theString">input string.</param>
        /// <returns> true if it is blank and false otherwise. </returns>
        public static bool IsStringBlank(String theString) {
            // Whitespace-only strings count as blank, the same as null and "".
            if (theString == null || theString.Trim().Length == 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the default(executable) configuration file name.
        /// For C# and Java applications, the file is usually found relative to where the assembly or exe is found.
        /// </summary>
        /// <returns>The full path of the default configuration file.</returns>
        public static string GetDefaultApplicationConfigurationFile() {
            // Path of the configuration file set up for the current application domain.
            return System.AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        }

        /// <summary>
        /// Returns the path to application confiuration root.
        /// </summary>
        /// <returns>The path to application configuration directory.
        /// <example>e.g. "f:\\pls\\soap\\seg\\src\\foundations\\test\\unit\\input\\nfconfig\\"</example>
        /// </returns>
        private static String GetConfigurationRoot() {
            // The application base directory, not the current working directory, so relative names
            // resolve the same way however the process was started.
            return System.AppDomain
                .CurrentDomain.SetupInformation.ApplicationBase;
        }

        /// <summary>
        /// For *working-dir* relative file names, <b>the paths must be relative to the configuration root rather than the executing directory</b>.
        /// Ensure the given file name is always relative to the base dir, not to the execution dir.
        /// <p> This method also normalizes the path string by replacing Relative DOS path name with the
        /// real absolute path.
        /// </p>
        /// <p>
        /// If the fileName is not a blank string, it is aggregated with the default NFConfig Application directory and the resultant string
        /// after normalization is returned. I.e. this method returns the full path of the fileName specified.
        /// </p>
        /// </summary>
        /// <param name="fileName">Name of the file to be configured.</param>
        /// <returns>absolute path of the file being configured.</returns>
        public static String GetConfigurationFilePath(String fileName) {
            SpcfParamValidator.CheckIsNotNull(fileName, "fileName");
            // Any '~' in the name is rejected before path handling.
            if (fileName.IndexOf('~') != -1) {
                throw new NotSupportedException("The CMS does not support ~ "
                    + "in file names: " + fileName);
            }
            // The name is trimmed first. Path.Combine returns the second path unchanged when it is
            // rooted, so absolute names are kept as given.
            String basePath = System.IO.Path.Combine(GetConfigurationRoot(), fileName.Trim());
            // GetFullPath resolves "." and ".." segments. For example, base "C:\app\" with
            // "..\cfg\a.xml" gives "C:\cfg\a.xml".
            return System.IO.Path.GetFullPath(basePath);
        }

        /// <summary>
        /// Determine if a file is longer the allowed maximum file size.
        /// </summary>
        /// <param name="fileName">Name of the file to check.</param>
        /// <exception cref="SpcfConfigFileTooBigException">If the file size limit is exceeded.</exception>
        public static void CheckFileSize(String fileName) {
            // The limit is 1048576 bytes (1 MiB). A file of exactly that size passes, and a blank
            // name skips the check.
            if ((!IsStringBlank(fileName)) &&
                (SpcfFile.GetLength(fileName) > 1048576L)) {
                throw new SpcfConfigFileTooBigException(fileName);
            }
        }

        /// <summary>
        /// Replaces all the parameters contained in the input with their corresponding Constant value in the parameter config.
        /// </summary>
        /// <param name="constants">.Constants configuration</param>
        /// <param name="text">The input text</param>
        /// <returns>All parameters replaced with Constant values from the parameter config</returns>
        public static String ExpandConstant(ISpcfImmutableConfiguration constants, String text) {
            // Without a constants configuration, text is returned as is, even if it contains
            // placeholders.
            if (constants == null) {
                return text;
            }

            SpcfStringBuilder expandedConstant = SpcfFactory.Instance.CreateStringBuilder(text);
            // Matches are taken from the original text, so placeholders inside substituted values
            // are not searched for.
            Match parameterMatch = Regex.Match(text, ConstantPattern);
            while (parameterMatch.Success) {
                String parameterText = parameterMatch.Value;
                // Removes the 4-character prefix and the 2-character suffix. For example,
                // "$$m.host$$" (length 10) gives Substring(4, 4) = "host".
                String parameterKey = parameterText.Substring(
                    ConstantPrefix.Length, parameterText.Length - ConstantPostfix.Length - ConstantPrefix.Length);
                if (constants.ContainsKey(parameterKey)) {
                    String value = constants.GetString(parameterKey);
                    // Each '$' of the value is written "$$", the replacement's form of one '$',
                    // so the value comes out as it was. The placeholder goes through
                    // EscapeDollarSign, so the pattern matches it literally.
                    String valueEscaped = value.Replace("$", "$$");
                    String constantText = EscapeDollarSign(parameterText);
                    // Replaces every occurrence of this placeholder at once. A later match of the
                    // same placeholder has nothing left to change.
                    expandedConstant.ReplaceAll(constantText, valueEscaped);
                }
                else {
                    // One unknown constant makes the whole result null instead of partially
                    // expanded text.
                    return null;
                }
                parameterMatch = parameterMatch.NextMatch();
            }

            return expandedConstant.ToString();
        }

        private static string EscapeDollarSign(String value) {
            SpcfStringBuilder builder = SpcfFactory.Instance.CreateStringBuilder(value);
            // The builder is rewritten only when the value contains at least one '$'.
            Match match = Regex.Match(builder.ToString(), DollarSignPattern);
            if (match.Success) {
                builder.ReplaceAll(DollarSignPattern, DollarSignPattern);
            }

            return builder.ToString();
        }
    }
}
