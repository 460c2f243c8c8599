using System;
using System.Linq;
using Ans.Simulation.DesignAssessmentAssembly;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Class DAAssemblyException:
    ///     Overrides the .Net Exception Class in order to
    ///     add warning and error entries to the debug log file.
    ///     Attributes - Class , Function name generaing the exception.
    /// </summary>
    public class DAAssemblyException : Exception
    {
        /// <summary>
        /// All state is static, so constructing a new DAAssemblyException replaces the helper for
        /// every later call and resets the origin fields and the once-only deprecated flag.
        /// </summary>
        private static Helper _Helper;
        /// <summary>
        /// Set after the single summary notice is logged in mode 1; only the constructor clears it,
        /// so the summary appears once per helper installation.
        /// </summary>
        private static Boolean _DeprecatedWarningGiven;
        private static String _ThrowingClass;
        private static String _ThrowingFunction;

        /// <summary>
        /// Warning levels passed to GenerateWarning: 1 is shown as a warning, 2 only as information.
        /// </summary>
        public enum WarningType { Minor = 1 };
        public enum ErrorCodes { UnsupportedFeature = 1, InsufficientData = 2 };

        /// <summary>
        /// Constructor
        /// </summary>
        public DAAssemblyException( Helper newHelper )
        {
            _Helper = newHelper;
            _DeprecatedWarningGiven = false;
            _ThrowingClass = "UnknownClass";
            _ThrowingFunction = "UnknownFunction";
        } // public DAAssemblyException()

        #region StaticGenerateExceptionFunctions ------------------------------------------------------------------------------

        /// <summary>
        /// Function  SetThrowingFunctionClass( String BeforeStackFunction )
        /// This function sets the class and function of the name message that
        /// was executing at the time of an error, warning or deprecate warning.
        /// Arguments : String BeforeStackFunction = the name of the function before
        /// the required function name required.
        /// </summary>
        private static void SetThrowingFunctionClass(String BeforeStackFunction)
        {
            // Reset first so a failed lookup reports "UnknownClass::UnknownFunction" rather than
            // the origin of an earlier message.
            _ThrowingClass = "UnknownClass";
            _ThrowingFunction = "UnknownFunction";

            System.Diagnostics.StackFrame sf = null;
            // Frame 0 is this method itself; the walk looks for the first frame whose method name
            // equals BeforeStackFunction, and the frame above it is the caller being reported.
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(0);
            for (int i = 0; i < st.FrameCount; ++i)
            {
                sf = new System.Diagnostics.StackFrame(i, false);
                // Only the method name is compared, so any method with that name, in any class,
                // ends the search at its first occurrence.
                if (sf.GetMethod().Name.Equals(BeforeStackFunction))
                {
                    // The caller of the matched frame is the code that raised the message, e.g.
                    // matching GenerateError at frame 2 reports frame 3.
                    sf = new System.Diagnostics.StackFrame(i + 1, false);
                    break;
                }
            }

            // If no frame matches, sf still holds the last frame tried, so the reported origin is
            // the outermost method on the stack rather than "Unknown".
            if (sf != null)
            {
                _ThrowingClass = (sf.GetMethod()).DeclaringType.Name;
                _ThrowingFunction = sf.GetMethod().Name;
            }

        } // SetClassFunctionNameMessage

        /// <summary>
        /// Function  GenerateError( String Reason )
        /// This function writes an error message to the debug log file
        /// and throws an exception with the reason.
        /// Arguments : String Reason = The reason for the error.
        /// </summary>
        public static void GenerateError(String reason)
        {
            // The origin must be captured before building the message, since the fields are shared
            // by all static calls.
            SetThrowingFunctionClass("GenerateError");

            if (_Helper != null)
            {
                // Message layout: an ERROR line naming Class::Function, then a REASON line; the
                // same reason is stored as the helper's last error.
                String ErrorMessage = "\n## ERROR - " + _ThrowingClass + "::" + _ThrowingFunction + " generated a error:-";
                ErrorMessage += "\n## REASON - " + reason;
                _Helper.setLastError(reason);
                _Helper.WriteToLogInternal(ErrorMessage);
                // Every path of GenerateError throws, so code after a call to it is reached only
                // through a catch.
                throw new Exception(reason);
            }
            else
            {
                // Without a helper nothing is logged; the message text is built but only the
                // reason travels in the thrown exception.
                String ErrorMessage = "\n## ERROR - DAAssemblyException::GenerateError() failed to execute because Helper is not initalized:- \n";
                ErrorMessage += "\n## EXCEPTION - " + _ThrowingClass + "::" + _ThrowingFunction + " generated an error.";
                ErrorMessage += "\n## REASON - " + reason;
                throw new Exception(reason);
            }
        } // GenerateError( String Reason )

        /// <summary>
        /// Function  GenerateError( System.Exception e )
        /// This function writes an error message to the debug log file
        /// and throws an exception with the message of the given exception.
        /// Arguments : System.Exception e = The exception to be handled
        /// </summary>
        public static void GenerateError(System.Exception exception)
        {
            SetThrowingFunctionClass("GenerateError");
            if (_Helper != null)
            {
                String ErrorMessage = "\n## ERROR - " + _ThrowingClass + "::" + _ThrowingFunction + " generated an error:-";
                // A script syntax error also logs its line and column; any other exception is
                // logged by its text alone.
                if (exception is Microsoft.Scripting.SyntaxErrorException)
                { // Has come from IronLib
                    Microsoft.Scripting.SyntaxErrorException PythonException = (Microsoft.Scripting.SyntaxErrorException)exception;
                    // Line and column are written as separate log entries ahead of the main error
                    // message.
                    _Helper.WriteToLogInternal("\n## LINE - " + PythonException.Line);
                    _Helper.WriteToLogInternal("\n## COLUMN - " + PythonException.Column);
                }
                // The log keeps the full ToString text, stack trace included, while the rethrown
                // exception and last error carry only Message.
                ErrorMessage += "\n## REASON - " + exception.ToString();
                _Helper.setLastError(exception.Message);
                _Helper.WriteToLogInternal(ErrorMessage);
                throw new Exception( exception.Message );
            }
            else
            {
                String ErrorMessage = "\n## ERROR - DAAssemblyException::GenerateError() failed to execute because Helper is not initalized:- \n";
                ErrorMessage += "\n## EXCEPTION - " + _ThrowingClass + "::" + _ThrowingFunction + " generated an error.";
                ErrorMessage += "\n## REASON - " + exception.ToString();
                // With no helper the thrown text is the full ToString of the original exception,
                // unlike the Message used when a helper exists.
                throw new Exception( exception.ToString() );
            }
        } // GenerateError( Exception e )

        /// <summary>
        /// Function  GenerateError( String reason, params string[] arguments )
        /// This function writes an error message to the debug log file
        /// and throws an exception with the reason.
        /// Arguments : String reason = The reason for the error
        /// params string[] arguments = Passes parameters to be added to the end of the reason
        /// </summary>
        public static void GenerateError(String reason, params String[] arguments)
        {
            SetThrowingFunctionClass("GenerateError");
            if (_Helper != null)
            {
                String ErrorMessage = "\n## ERROR - " + _ThrowingClass + "::" + _ThrowingFunction + " generated an error:-";
                // Arguments are numbered from 1, e.g. two values give "Argument(1) = a ;
                // Argument(2) = b ; ".
                if (arguments.Length > 0)
                {
                    ErrorMessage += "\n## ARGUMENTS - ";
                    for (int i = 0; i < arguments.Length; ++i)
                    {
                        ErrorMessage += "Argument(" + (i + 1) + ") = " + arguments[i] + " ; ";
                    }
                }
                ErrorMessage += "\n## REASON - " + reason;
                _Helper.setLastError(reason);
                _Helper.WriteToLogInternal(ErrorMessage);
                throw new Exception(reason);
            }
            else
            {
                String ErrorMessage = "\n## ERROR - DAAssemblyException::GenerateError() failed to execute because Helper is not initalized:- \n";
                ErrorMessage += "\n## EXCEPTION - " + _ThrowingClass + "::" + _ThrowingFunction + " generated an error.";
                ErrorMessage += "\n## REASON - " + reason;
                throw new Exception(reason);
            }
        } // GenerateError( System.Exception e, params string[] arguments )

        /// <summary>
        /// Function  GenerateError( System.Exception e, params string[] arguments )
        /// This function writes an error message to the debug log file
        /// and throws an exception with the message of the given exception.
        /// Arguments : System.Exception e = The exception to be handled
        /// params string[] arguments = Passes parameters to be added to the end of the reason
        /// </summary>
        public static void GenerateError(System.Exception exception, params String[] arguments)
        {
            SetThrowingFunctionClass("GenerateError");
            if (_Helper != null)
            {
                String ErrorMessage = "\n## ERROR - " + _ThrowingClass + "::" + _ThrowingFunction + " generated an error:-";
                if (arguments.Length > 0)
                {
                    ErrorMessage += "\n## ARGUMENTS - ";
                    for (int i = 0; i < arguments.Length; ++i)
                    {
                        ErrorMessage += "Argument(" + (i + 1) + ") = " + arguments[i] + " ; ";
                    }
                }
                // Here line and column are appended to the error message itself, unlike the
                // single-exception overload that logs them separately.
                if (exception is Microsoft.Scripting.SyntaxErrorException)
                { // Has come from IronLib
                    Microsoft.Scripting.SyntaxErrorException PythonException = (Microsoft.Scripting.SyntaxErrorException)exception;
                    ErrorMessage += "\n## LINE - " + PythonException.Line;
                    ErrorMessage += "\n## COLUMN - " + PythonException.Column;
                }
                ErrorMessage += "\n## REASON - " + exception.ToString();
                _Helper.setLastError(exception.Message);
                _Helper.WriteToLogInternal(ErrorMessage);
                throw new Exception(exception.Message);
            }
            else
            {
                String ErrorMessage = "\n## ERROR - DAAssemblyException::GenerateError() failed to execute because Helper is not initalized:- \n";
                ErrorMessage += "\n## EXCEPTION - " + _ThrowingClass + "::" + _ThrowingFunction + " generated an error.";
                ErrorMessage += "\n## REASON - " + exception.Message;
                throw new Exception( exception.Message );
            }
        } // GenerateError( System.Exception e, string[]  arguments )

        /// <summary>
        /// Function GenerateWarning( int level, String Reason )
        /// This function writes a warning message to the debug log file
        /// if the warning level is displayed.
        /// Arguments : String Reason = The reason for the warning.
        /// </summary>
        public static void GenerateWarning(int level, String reason)
        {
            // A warning is logged only when its level is at or below the display level, e.g.
            // display level 1 suppresses level 2 warnings. Without a helper, the branch below
            // reports the missing helper.
            if (_Helper != null && _Helper.getDisplayWarningLevel() < level)
            {
                return;
            }

            SetThrowingFunctionClass("GenerateWarning");
            if (_Helper != null)
            {
                String ErrorMessage = "\n## WARNING - " + _ThrowingClass + "::" + _ThrowingFunction + " generated a warning:-";
                ErrorMessage += "\n## REASON - " + reason.ToString();
                // Warnings also overwrite the helper's last error, so a later warning replaces the
                // text of an earlier error.
                _Helper.setLastError(reason);
                _Helper.WriteToLogInternal(ErrorMessage);
                // Warnings return normally when a helper exists; only the missing-helper path
                // throws.
                return;
            }
            else
            {
                String ErrorMessage = "\n## ERROR - DAAssemblyException::GenerateWarning() failed to execute because Helper is not initalized:-";
                ErrorMessage += "\n## EXCEPTION - " + _ThrowingClass + "::" + _ThrowingFunction + " generated a warning.";
                ErrorMessage += "\n## REASON - " + reason;
                throw new Exception( reason );
            }
        } // GenerateWarning( int level, String reason )

        /// <summary>
        /// Function  GenerateWarning( int level, String reason, params string[] arguments )
        /// This function writes a warning message to the debug log file
        /// if the warning level is displayed.
        /// Arguments : String reason = The reason for the warning
        /// params string[] arguments = Passes parameters to be added to the end of the reason
        /// </summary>
        public static void GenerateWarning(int level, String reason, params String[] arguments)
        {
            if (_Helper != null && _Helper.getDisplayWarningLevel() < level)
            {
                return;
            }

            SetThrowingFunctionClass("GenerateWarning");
            if (_Helper != null)
            {
                String ErrorMessage = "\n## WARNING - " + _ThrowingClass + "::" + _ThrowingFunction + " generated a warning:-";
                if (arguments.Length > 0)
                {
                    ErrorMessage += "\n## ARGUMENTS - ";
                    for (int i = 0; i < arguments.Length; ++i)
                    {
                        ErrorMessage += "Argument(" + (i + 1) + ") = " + arguments[i] + " ; ";
                    }
                }
                ErrorMessage += "\n## REASON - " + reason;
                _Helper.setLastError(reason);
                _Helper.WriteToLogInternal(ErrorMessage);
                return;
            }
            else
            {
                String ErrorMessage = "\n## ERROR - DAAssemblyException::GenerateWarning() failed to execute because Helper is not initalized:-";
                ErrorMessage += "\n## EXCEPTION - " + _ThrowingClass + "::" + _ThrowingFunction + " generated a warning.";
                ErrorMessage += "\n## REASON - " + reason;
                throw new Exception( reason );
            }
        } // GenerateWarning( int level, String reason, params String[] arguments )

        /// <summary>
        /// Function  GenerateDeprecateWarning( params string[] strings )
        /// This function writes a deprecated warning message to the debug log file.
        /// Arguments : params string[] strings = Suggests the alternative function to use instead
        /// </summary>
        public static void GenerateDeprecateWarning(params string[] strings)
        {
            // Display mode 0 suppresses all deprecated notices; mode 1 logs one summary notice;
            // any other value logs a detailed notice on every call.
            if (_Helper != null && _Helper.getDisplayDeprecatedWarnings() == 0)
            {
                return;
            }

            if (_Helper != null && _Helper.getDisplayDeprecatedWarnings() == 1)
            {
                // In mode 1 only the first deprecated call is reported, with no origin, until the
                // constructor resets the flag.
                if (_DeprecatedWarningGiven == true)
                {
                    return;
                }
                String ErrorMessage = "\n## WARNING ## : Deprecated Design Assessment API has been detected, your script should be updated:-";
                ErrorMessage += "\n  Suggestion: 1) Turn full deprecated warnings on by calling DesignAssessment.OutputDeprecatedWarnings(True) at the entry point in your script.";
                ErrorMessage += "\n              2) You can turn this deprecated warning off by calling DesignAssessment.OutputDeprecatedWarnings(False) at the entry point in your script.";
                ErrorMessage += "\n              3) Use of deprecated API is not advised, and your scripts should be updated.";
                ErrorMessage += "\n              4) Use the Help Documentation for more information on the up to date Design Assessment API.";
                _Helper.WriteToLogInternal(ErrorMessage);
                _DeprecatedWarningGiven = true;
                return;
            }

            // The origin is found from GenerateDeprecateWarning's caller, i.e. the deprecated API
            // member the script invoked.
            SetThrowingFunctionClass("GenerateDeprecateWarning");
            GenerateDeprecateWarningR14(strings);
        } // GenerateDeprecateWarning( ( params string[] strings )

        /// <summary>
        /// Function  GenerateDeprecateWarningR14( params string[] strings )
        /// This function writes a deprecated warning message to the debug log file.
        /// Arguments : params string[] strings = Suggests the alternative function to use instead
        /// </summary>
        private static void GenerateDeprecateWarningR14(params string[] strings)
        {
            if (_Helper != null)
            {
                String ErrorMessage = "\n## WARNING -";
                ErrorMessage += "\nDEPRECATED FUNCTION: " + _ThrowingClass + "::" + _ThrowingFunction + " has been deprecated in Release 14, your script should be updated:-";
                // Suggestions are numbered from 1, with later ones indented under the first, e.g.
                // three strings give lines 1), 2) and 3).
                if (strings.Length > 0)
                {
                    ErrorMessage += "\n  Suggestion: 1) " + strings[0];
                    for (int i = 1; i < strings.Length; ++i)
                    {
                        ErrorMessage += "\n              " + (i + 1) + ") " + strings[i];
                    }
                }
                _Helper.WriteToLogInternal(ErrorMessage);
                return;
            }
            else
            {
                String ErrorMessage = "\n## ERROR - DAAssemblyException::GenerateDeprecateWarning() failed to execute because Helper is not initalized:-";
                ErrorMessage += "\n## EXCEPTION - " + _ThrowingClass + "::" + _ThrowingFunction + " generated a deprecated warning.";
                // Unlike the other missing-helper paths, the thrown text is the whole built
                // message rather than a reason.
                throw new Exception( ErrorMessage );
            }
        } // GenerateDeprecateWarning( params string[] strings )

        #endregion StaticGenerateExceptionFunctions ------------------------------------------------------------------------------

    }
} // namespace Ans.Simulation.DesignAssessmentAssembly
