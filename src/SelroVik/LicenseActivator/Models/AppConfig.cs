/*
 * Holds the process-wide settings parsed from the command line, plus the exception types the
 * activator uses. ParseArgs fills the static fields, throwing InvalidCommandLineArgumentException
 * with a readable message on any bad argument, and the presenters later read OutputFile and Trial.
 * When no -output is given, the licence goes to license.lic inside the directory named by the
 * XF_CWD environment variable. The remaining classes form an exception hierarchy for
 * activation-request errors.
 */
using System;
using System.IO;

namespace SelroVik.LicenseActivator.Models
{
    [Serializable]
    public class InvalidCommandLineArgumentException : Exception
    {
        public InvalidCommandLineArgumentException()
        {
        }

        public InvalidCommandLineArgumentException(string msg)
            : base(msg)
        {
        }
    }

    static public class AppConfig
    {
        static public string InputFile = "";
        static public string OutputFile = "";
        static public bool Trial = false;
        static public string Title = "";

        /// <summary>
        /// {0} at the end is a String.Format slot for a message shown under the usage text.
        /// </summary>
        static public readonly string Usage =
            "License Activation Tool\n" +
            "Copyright (C) 2002-2021 X-Formation. All rights reserved.\n" +
            "\n" +
            "Usage: licenseactivator -output <output directory> [-trial] [-title <title bar text>]\n" +
            "\n" +
            "{0}";

        static public void ParseArgs(string[] args)
        {
            // Arguments are processed left to right. A repeated option overwrites its earlier
            // value, and any unknown token, including a stray value, throws.
            for (int i = 0; i < args.Length; ++i)
            {
                switch (args[i])
                {
                    case "-output":
                        if (i + 1 >= args.Length) throw new InvalidCommandLineArgumentException("Missing value for the -output parameter!");

                        ++i;
                        string path = args[i];
                        // A relative path is resolved against XF_CWD and rejected if that variable
                        // is unset or empty. Example: -output out with XF_CWD set to C:\work gives
                        // C:\work\out.
                        if (!Path.IsPathRooted(path))
                        {
                            path = Environment.GetEnvironmentVariable("XF_CWD", EnvironmentVariableTarget.Process);

                            if (string.IsNullOrEmpty(path))
                                throw new InvalidCommandLineArgumentException(string.Format("{0}: Specified path is not absolute!", args[i]));

                            path = Path.Combine(path, args[i]);
                        }

                        // An existing directory gets license.lic appended. Otherwise the path is
                        // treated as a file name whose parent directory must already exist.
                        if (Directory.Exists(path))
                        {
                            OutputFile = path + Path.DirectorySeparatorChar + "license.lic";
                        }
                        else
                        {
                            FileInfo info = new FileInfo(path);
                            if (!Directory.Exists(info.DirectoryName))
                            {
                                throw new InvalidCommandLineArgumentException(string.Format("{0}: No such file or directory!", path));
                            }
                            
                            OutputFile = path;
                        }

                        break;
                    case "-input":
                        if (i + 1 >= args.Length) throw new InvalidCommandLineArgumentException("Missing value for the -input parameter!");

                        ++i;
                        string inputFile = args[i];
                        // The input file must exist when the arguments are parsed, and its path is
                        // stored as given.
                        if (!File.Exists(inputFile))
                        {
                            throw new InvalidCommandLineArgumentException(string.Format("{0}: No such file or directory!", inputFile));
                        }
                        else
                        {
                            InputFile = inputFile;
                        }

                        break;
                    case "-trial":
                        Trial = true;

                        break;
                    case "-title":
                        if (i + 1 >= args.Length) throw new InvalidCommandLineArgumentException("Missing value for the -title parameter!");

                        ++i;
                        Title = args[i];

                        break;
                    default:
                        throw new InvalidCommandLineArgumentException(string.Format("Invalid {0} parameter specified!", args[i]));
                }
            }

            // Without -output, XF_CWD supplies the directory, and the missing-parameter error is
            // raised when that variable is unset or empty.
            if (string.IsNullOrEmpty(OutputFile))
            {
                OutputFile = Environment.GetEnvironmentVariable("XF_CWD", EnvironmentVariableTarget.Process);
                if (string.IsNullOrEmpty(OutputFile))
                    throw new InvalidCommandLineArgumentException("Missing -output parameter!");

                OutputFile += Path.DirectorySeparatorChar + "license.lic";
            }

            // An empty or missing -title falls back to a default caption.
            if (string.IsNullOrEmpty(Title))
            {
                Title = "X-Formation License Activator";
            }
        }
    }

    [Serializable]
    public class LacEnduserException : ApplicationException
    {
        public LacEnduserException(string message) : base(message) { }
    }

    [Serializable]
    public class InvalidKeyException : LacEnduserException
    {
        public InvalidKeyException(string message) : base(message) { }
    }

    /// <summary>
    /// Within the Models namespace, an unqualified TimeoutException means this class, not
    /// System.TimeoutException.
    /// </summary>
    [Serializable]
    public class TimeoutException : LacEnduserException
    {
        public TimeoutException() : base("Request to License Activation Center has timed out!") { }
    }
}
