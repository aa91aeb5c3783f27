/*
 * Holds the shared constants for the driver installer and its PowerShell command processor:
 * PowerShell cmdlet and parameter fragments, command-line switches, INF section names and tokens,
 * Print Schema keyword names, registry sub-paths, UI feature names and exit codes. Many string
 * fragments carry their own leading or trailing spaces, so callers can join them by plain
 * concatenation, and the order of joining decides the spacing. Every member is a const except
 * manufacturerSections, a static dictionary that lives for the whole process and can be changed by
 * any caller. Const values are compiled into each referencing assembly, so changing one here means
 * rebuilding the code that uses it.
 */
using System;
using System.Collections.Generic;


namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{
    public static class InstallerConstants
    {
        // C# command line length for windows is limited to 8180 - https://learn.microsoft.com/en-us/windows/win32/api/processthreadsapi/nf-processthreadsapi-createprocessa
        public const int MAX_LENGTH = 1024;      // Restricting to 1024 just to stay very safe for all possibilities of command size

        // HEADER DEFINITION 

        public const int INF_SWITCH_LENGTH = 2;
        /// <summary>
        /// Lengths for the header switches are separate literals and are not computed from the
        /// CMDLINE_* switch strings below, so editing a switch string leaves these numbers
        /// unchanged.
        /// </summary>
        public const int PORT_NAME_SWITCH_LENGTH = 5;
        public const int QUEUE_NAME_SWITCH_LENGTH = 2;
        public const int SHARE_NAME_SWITCH_LENGTH = 6;
        public const int PORT_TYPE_SWITCH_LENGTH = 9;

        // INSTALL PACKAGE CONSTANTS
        
        public const string ConfigFile64BitPath = "amd64\\";
        /// <summary>
        /// Both architecture folders end in a single backslash, so a file name can be appended
        /// directly, e.g. ConfigFile32BitPath + "a.config" gives "x86\a.config".
        /// </summary>
        public const string ConfigFile32BitPath = "x86\\";
        /// <summary>
        /// A relative path with no drive or leading separator, joining a folder name and a config
        /// file name in one verbatim string.
        /// </summary>
        public const string LoggerDestinationPath = @"IXVEVO NextGen Universal Printing PCL6\hpgu4pee1a1b.exe.config";
        /// <summary>
        /// A wildcard search pattern rather than a bare extension, unlike INF, which holds only
        /// ".inf".
        /// </summary>
        public const string ConfigFileExtension = "*.config";

        public const string INF = ".inf";
        /// <summary>
        /// Begins with a backslash, so it can be appended to a directory path that has no trailing
        /// separator.
        /// </summary>
        public const string EXPRESSION_ALL_FILES = @"\*.inf";
        /// <summary>
        /// The spaces inside SUCCESSFULLY_INSTALLED and TO allow direct joining, e.g.
        /// SUCCESSFULLY_INSTALLED + "a.inf" + TO + "b" gives "Successfully installed a.inf to b".
        /// </summary>
        public const string SUCCESSFULLY_INSTALLED = "Successfully installed ";
        public const string TO = " to ";
        public const string STRINGS_SECTION = "Strings";
        /// <summary>
        /// The two manufacturer section names differ only in case, and
        /// Nativemethod.GetPrivateProfileString tests sections with a case-sensitive ==, so both
        /// spellings have to be listed for either to be read.
        /// </summary>
        public const string CHALLIS_MANUFACTURER_SECTION = "Manufacturer";
        public const string UPD_MANUFACTURER_SECTION = "MANUFACTURER";
        /// <summary>
        /// OEMTYPE32BIT and OEMTYPE64BIT equal the config folder paths above minus their trailing
        /// backslash.
        /// </summary>
        public const string OEMTYPE64BIT = "amd64";
        public const string OEMTYPE32BIT = "x86";
        public const string OEMTYPEARM64BIT = "arm64";
        public const string COPY = "Copy ";
        /// <summary>
        /// Both identifiers use INF string-token syntax (%name%); each one is paired with its
        /// manufacturer section in manufacturerSections.
        /// </summary>
        public const string CHALLIS_ARCHITECTURE_IDENTIFIER = "%OEM%";
        public const string UPD_ARCHITECTURE_IDENTIFIER = "%IXVEVO%";
        public const string HP_MODELS = "HP_Models";

        /// <summary>
        /// Maps each manufacturer section name to its architecture token. The default comparer is
        /// case-sensitive, so the "Manufacturer" and "MANUFACTURER" keys are separate entries; a
        /// lookup with any other casing finds nothing, and the indexer throws KeyNotFoundException
        /// in that case. The field is static and not readonly, so the one instance is shared by
        /// every caller.
        /// </summary>
        public static Dictionary<string, string> manufacturerSections = new Dictionary<string, string>()
            { { CHALLIS_MANUFACTURER_SECTION, CHALLIS_ARCHITECTURE_IDENTIFIER },
              { UPD_MANUFACTURER_SECTION, UPD_ARCHITECTURE_IDENTIFIER } };

        // JOB STORAGE RELATED CONSTANTS
        public const string JOBPASSCODE = "pskv11:JobPasscode";
        /// <summary>
        /// The values carry their XML namespace prefix (psk, pskv11, ns0000), so exact string
        /// matches work only against documents that use these same prefixes.
        /// </summary>
        public const string JOBSTORAGEPRIVATESECURE = "ns0000:JobStoragePrivateSecure";
        public const string JOBSTORAGEPERSONALJOB = "ns0000:JobStoragePersonalJob";
        public const string PARAMETERINIT = "ParameterInit";
        public const string JOBPASSCODESTRING = "pskv11:JobPasscodeString";
        public const string PRIVATESECUREENCRYPTJOB = "ns0000:PrivateSecureEncryptJob";
        public const string JOBSTORAGESTOREJOB = "ns0000:JobStorageStoreJob";
        /// <summary>
        /// JOBSTORAGE is a schema-style name, while JOB_STORAGE and JOB_STORAGE_STOREJOB are UI
        /// feature names. The child name is the parent name plus "_" plus the option, a pattern
        /// reused by the Release Mode, Scale or Resize and Job Commands Removal names below.
        /// </summary>
        public const string JOBSTORAGE = "ns0000:JobStorage";
        public const string JOBENCRYPTIONMODE = "ns0000:JobEncryptionMode";
        public const string NOENCRYPTION = "ns0000:NoEncryption";
        public const string SECUREENCRYPTION = "ns0000:SecureEncryption";
        /// <summary>
        /// XSD type names that tag whether a parameter value is text or a whole number.
        /// </summary>
        public const string XSD_STRING = "xsd:string";
        public const string XSD_INTEGER = "xsd:integer";
        public const string JOB_STORAGE = "JobRetentionModeChoice";
        public const string JOB_STORAGE_STOREJOB = "JobRetentionModeChoice_Store Job";
        public const string JOBSTORAGESTORE = "ns0000:JobStorageStore";
        public const string PAGELAYOUT = "psk:PresentationDirection";
        public const string PAGEBORDER = "ns0000:NUpBorders";
        public const string JOBSTORAGEUSERNAME = "ns0000:JobStorageUserName";
        public const string JOBSTORAGEJOBNAME = "ns0000:JobStorageJobName";
        public const string USERNAMECURRENT = "ns0000:UserNameCurrent";
        public const string USERNAMECUSTOM = "ns0000:UserNameCustom";
        public const string JOBNAMEAUTO = "ns0000:JobNameAuto";
        public const string JOBNAMECUSTOM = "ns0000:JobNameCustom";
        public const string JOBSTORAGEPIN = "ns0000:JobStoragePIN";
        public const string JOBSTORAGEPASSWORD = "ns0000:JobStoragePassword";
        public const string JOBVARS = "ns0000:JobVars";
        public const string PSK_ON = "psk:On";
        public const string PSK_OFF = "psk:Off";
        public const string JOBSTORAGEOFF = "ns0000:JobStorageOff";
        public const string PRIVATESECUREOFF = "ns0000:PrivateSecureOff";
        public const string PRIVATESECURENOPIN = "ns0000:PrivateSecureNoPIN";
        /// <summary>
        /// Holds the same value as JOBSTORAGEPRIVATESECURE, so a comparison against either constant
        /// gives the same result.
        /// </summary>
        public const string JOBSTORAGEUI = "ns0000:JobStoragePrivateSecure";

        /// <summary>
        /// Same value as Watermark in the watermark group.
        /// </summary>
        public const string PSK_WATERMARK = "psk:PageWatermark";

        // DEVFEATURE XML PARSING CONSTANTS

        public const string FEATURE = "Feature";
        /// <summary>
        /// XML element names are capitalized, while NAME, TYPE and ATTR are lowercase; XML names
        /// are case-sensitive, so each must match the document exactly.
        /// </summary>
        public const string VALUE = "Value";
        public const string OPTION = "Option";
        public const string NAME = "name";
        public const string TYPE = "type";
        public const string SCOREDPROPERTY = "ScoredProperty";
        public const string PROPERTY = "Property";
        public const string QUERYSTRING = "QueryString";
        public const string SCHEMA = "Schema";
        public const string ATTR = "attr";
        public const string GDL = "Gdl";
        public const string GPD = "GPD";
        /// <summary>
        /// RESPONSETYPE is paired with the BIDI_* values, which name the type of a bidirectional
        /// response; BIDI_NULL covers the case with no value.
        /// </summary>
        public const string RESPONSETYPE = "ResponseType";
        public const string BIDINULL = "BIDI_NULL";
        public const string DEFAULTOPTION = "DefaultOption";
        public const string BIDIBOOL = "BIDI_BOOL";
        public const string BIDIINT = "BIDI_INT";
        public const string BIDISTRING = "BIDI_STRING";
        public const string BIDIVALUE = "BidiValue";
        public const string NS_ON = "ns0000:On";
        public const string NS_OFF = "ns0000:Off";
        public const string SECUREPRINT = "ns0000:PrivateSecurePINtoPrint";
        /// <summary>
        /// SECUREENCRYPTED has the same value as PRIVATESECUREENCRYPTJOB.
        /// </summary>
        public const string SECUREENCRYPTED = "ns0000:PrivateSecureEncryptJob";
        public const string PIN = "ns0000:PIN";
        public const string PASSWORD = "ns0000:Password";
        public const string USERNAME = "ns0000:UserName";
        public const string JOBNAME = "ns0000:JobName";
        /// <summary>
        /// Stored XML-escaped, so it matches raw markup text; after an XML parser unescapes the
        /// entities, the text reads "&lt;Automatic&gt;" and no longer equals this constant.
        /// </summary>
        public const string DEFAULTJOBVALUE = "&lt;Automatic&gt;";

        // SCALING AND RESIZE RELATED CONSTANTS

        public const string PAGESCALING = "psk:PageScaling";
        /// <summary>
        /// Print Schema names for page scaling; the ns0000 names are custom parameters and the psk
        /// names are standard keywords.
        /// </summary>
        public const string SCALEOFFSETALIGN = "psk:ScaleOffsetAlignment";
        public const string TARGETMEDIASIZE1 = "ns0000:TargetMediaSize1";
        public const string SCALETOFITON = "ns0000:FitApplicationImageableSizeToPageImageableSize";
        /// <summary>
        /// The scale-to-fit "off" value is a psk keyword, while the "on" value is an ns0000 name,
        /// so the two options live in different namespaces.
        /// </summary>
        public const string SCALETOFITOFF = "psk:CustomSquare";
        public const string SCALEOFFSETALIGNCENTER = "psk:Center";
        public const string SCALEOFFSETALIGNTOPLEFT = "psk:TopLeft";
        /// <summary>
        /// Name, width and height parameters that together describe the target media size for
        /// scaling.
        /// </summary>
        public const string TARGETMEDIASIZENAME = "ns0000:PageScalingTargetMediaSizeName";
        public const string TARGETMEDIASIZEWIDTH = "ns0000:PageScalingTargetMediaSizeWidth";
        public const string TARGETMEDIASIZEHEIGHT = "ns0000:PageScalingTargetMediaSizeHeight";
        public const string PAGESCALINGSCALE = "psk:PageScalingScale";

        // INSERT COVERS & BLANK PAGES RELATED CONSTANTS
        public const string PAGESPECIAL = "ns0000:PageSpecial";
        /// <summary>
        /// Names for front and back covers and for blank sheet inserts; each cover takes a
        /// BLANKCOVER or PRINTBOTH option.
        /// </summary>
        public const string DOCUMENTCOVERFRONT = "ns0000:DocumentCoverFront";
        public const string BLANKCOVER = "ns0000:BlankCover";
        public const string PRINTBOTH = "ns0000:PrintBoth";
        public const string DOCUMENTCOVERBACK = "ns0000:DocumentCoverBack";
        /// <summary>
        /// PARAMETERREF is an element name with no prefix, unlike the prefixed keyword names around
        /// it.
        /// </summary>
        public const string PARAMETERREF = "ParameterRef";
        public const string PAGEMEDIASIZE = "psk:PageMediaSize";
        public const string LETTER = "psk:NorthAmericaLetter";
        public const string DOCUMENTMEDIAEXCEPTION1 = "ns0000:DocumentMediaException1";
        public const string DOCUMENTBLANKSHEETEXCEPTION1 = "ns0000:DocumentBlankSheetException1";
        public const string JOBEXTPT = "ns0000:JobExtPT";

        //NUP FEATURE RELATED CONSTANTS
        public const string DOCUMENTNUP = "NUpChoice";
        /// <summary>
        /// The NUp choice names follow the Parent_Child pattern built on DOCUMENTNUP.
        /// </summary>
        public const string NUPPAGEORDERCHOICE = "NUpChoice_NUpPageOrderChoice";
        public const string NUPBORDERCHOICE = "NUpChoice_NUpBordersChoice";
        public const string PAGESPERSHEET = "psk:PagesPerSheet";
        /// <summary>
        /// Same value as PAGELAYOUT in the job storage group, and NUPBORDERS matches PAGEBORDER.
        /// </summary>
        public const string PRESENTATIONDIRECTION = "psk:PresentationDirection";
        public const string NUPBORDERS = "ns0000:NUpBorders";
        public const string BORDERWIDTH = "ns0000:BorderWidth";
        public const string DOCNUPPAGEBORDERWIDTH = "ns0000:DocumentNUpPageBorderWidth";
        /// <summary>
        /// Job encryption parameter names, which sit in this group although they are not NUp
        /// settings.
        /// </summary>
        public const string JOBENCRYPTIONMETHODRESOURCELOCATION = "ns0000:JobEncryptionMethodResourceLocation";
        public const string JOBENCRYPTIONMETHODRESOURCEKEY = "ns0000:JobEncryptionMethodResourceKey";
        public const string JOBALLOWUNTRUSTEDCERTIFICATE = "ns0000:JobAllowUntrustedCertificate";

        //INF PACKAGE COPY CONSTANTS
        public const string PNPUTIL = @"C:\Windows\System32\PnPutil.exe";
        /// <summary>
        /// An absolute path with a fixed drive letter and Windows directory. The add-package tag
        /// ends in a space so the INF path can follow it directly.
        /// </summary>
        public const string PNPUTIL_ADD_PACKAGE_TAG = @"-a ";
        /// <summary>
        /// Short switches take one dash and long switches take two; the install verb has no dash at
        /// all.
        /// </summary>
        public const string CMDLINE_INF_SWITCH = "-f";
        public const string CMDLINE_PORT_NAME_SWITCH = "--port";
        public const string CMDLINE_QUEUE_NAME_SWITCH = "-n";
        public const string CMDLINE_SHARE_NAME_SWITCH = "--share";
        public const string CMDLINE_INF_STAGE_SWITCH = "--infstage";
        public const string CMDLINE_PORT_TYPE_SWITCH = "--porttype";
        public const string CMDLINE_MIGRATION_SWITCH = "-m";
        public const string CMDLINE_PORTADDRESS_SWITCH = "--portaddress";
        /// <summary>
        /// The install verb is a bare word, not a switch.
        /// </summary>
        public const string CMDLINE_INSTALL_VERB = "install";

        //PORT CONSTANTS
        public const string LOCAL_PORT = "Local";
        /// <summary>
        /// LPT_PORT is a full port name that includes its colon, while the others are type words.
        /// PORT starts with a space, so LOCAL_PORT + PORT gives "Local Port", which equals
        /// PSE_DESCRIPTION_LOCAL, and WSD_PORT + PORT equals PSE_DESCRIPTION_WSD. TCP_PORT + PORT
        /// gives "TCP Port", which does not equal PSE_DESCRIPTION_TCP.
        /// </summary>
        public const string TCP_PORT = "TCP";
        public const string WSD_PORT = "WSD";
        public const string USB_PORT = "USB";
        public const string LPT_PORT = "LPT1:";
        public const string PORT = " Port";

        //PDLs Supported by both Challis & UD drivers
        public const string PDL_PCLMS = "PCLmS";
        /// <summary>
        /// PDL names matched as exact strings, with case as written ("PCLmS").
        /// </summary>
        public const string PDL_PCL6 = "PCL6";
        public const string PDL_PS = "PS";
        public const string PDL_PCL3 = "PCL3";


        // CONSTANTS FOR INSTALL PS COMMANDS
        public const string PSE_ADD_PRINTER_DRIVER = "Add-PrinterDriver ";
        /// <summary>
        /// Cmdlet names end in a space, but the parameter tags are not consistent:
        /// PSE_ADD_PRINTER_DRIVERNAME_TAG has no leading space, while PSE_ADD_PRINTER_PORTNAME_TAG
        /// has one. Callers must add the missing spaces. Any value with spaces, such as the driver
        /// names below, needs PowerShell quoting to stay one argument.
        /// </summary>
        public const string PSE_NAME_TAG = "-Name ";
        public const string PSE_ADD_PRINTER = "Add-Printer ";
        public const string PSE_ADD_PRINTER_DRIVERNAME_TAG = "-DriverName ";
        public const string PSE_ADD_PRINTER_PORTNAME_TAG = " -PortName ";
        public const string PSE_SHARED_TAG = " -Shared ";
        public const string PSE_SHARE_NAME_TAG = " -ShareName ";
        public const string PSE_GET_PRINTER_PORT = "Get-PrinterPort ";
        public const string PSE_ADD_PRINTER_PORT = "Add-PrinterPort ";
        /// <summary>
        /// Start-Process fragments used with -FilePath and -ArgumentList, such as for launching
        /// PNPUTIL with its add tag.
        /// </summary>
        public const string PSE_START_PROCESS = "Start-Process ";
        public const string PSE_FILE_PATH = "-FilePath ";
        public const string PSE_ARGUMENT_LIST = "-ArgumentList ";
        public const string PSE_PRINTER_HOST_ADDRESS = "-PrinterHostAddress ";
        public const string PSE_DEVICE_URL = "-DeviceURL ";
        /// <summary>
        /// These fragments build in their arguments, a fixed SNMP index of 1 and the community
        /// "public", unlike PSE_SNMPCOMMUNITY below, which takes a value.
        /// </summary>
        public const string PSE_SNMP = "-SNMP 1 ";
        public const string PSE_SNMP_COMMUNITY = "-SNMPCommunity public ";
        /// <summary>
        /// Get-Printer has no trailing space, while the Remove, Rename and Set prefixes end in
        /// "-Name " so the queue name can follow straight away.
        /// </summary>
        public const string PSE_GetPrinter = "Get-Printer";
        public const string PSE_RemovePrinter = "Remove-Printer -Name ";
        public const string PSE_RemoveDriver = "Remove-PrinterDriver -Name ";
        /// <summary>
        /// A switch parameter for Remove-PrinterDriver with no spaces around it; the caller
        /// supplies the separating space.
        /// </summary>
        public const string PSE_RemoveFromDriverStore = "-RemoveFromDriverStore";
        public const string PSE_RenamePrinter = "Rename-Printer -Name ";
        public const string PSE_Newname = " -NewName ";
        public const string PSE_Setprinter= "Set-Printer -Name ";
        /// <summary>
        /// The Set-PrinterProperty cmdlet and its tags have no surrounding spaces, so a command
        /// built from them needs spaces inserted between the parts.
        /// </summary>
        public const string PSE_SET_PRINTER_PROPERTY = "Set-PrinterProperty";
        public const string PSE_PRINTER_NAME = "-PrinterName";
        public const string PSE_PROPERTY_NAME = "-PropertyName";
        public const string PSE_VALUE = "-Value";
        /// <summary>
        /// Takes PSE_NAME and/or PSE_DESCRIPTION as the property list to pick from cmdlet output.
        /// </summary>
        public const string PSE_SELECT_OBJECT = "Select-Object -Property ";
        public const string PSE_NAME = "Name";
        public const string PSE_DESCRIPTION = "Description";

        /// <summary>
        /// Key names for locked features, printer properties and the print contract version; the
        /// Config: prefix belongs to the property name.
        /// </summary>
        public const string LockedFeatures = "DCU_policy";
        public const string PSE_GET_PRINTER_PROPERTY = "Get-PrinterProperty "; 
        public const string PRINT_CONTRACT_MINOR_VERSION = "Config:PrintContractVersionMinor";

        /// <summary>
        /// Description texts that port objects are compared against to tell port types apart.
        /// </summary>
        public const string PSE_DESCRIPTION_LOCAL = "Local Port";
        public const string PSE_DESCRIPTION_TCP = "Standard TCP/IP Port";
        public const string PSE_DESCRIPTION_WSD = "WSD Port";

        /// <summary>
        /// A complete command; -Force restarts the spooler even when dependent services are
        /// running.
        /// </summary>
        public const string PSE_RESTART_SPOOLER = "restart-service -Name Spooler -Force";

        //for Set printer command
        public const string PSE_COMMENT = " -Comment ";
        /// <summary>
        /// Set-Printer tags with a space on both sides, ready to sit between values.
        /// </summary>
        public const string PSE_LOCATION = " -Location ";

        // For Set Tcp/TP port commands

        public const string PSE_SNMP_PORT = " -PortNumber ";
        /// <summary>
        /// Its value is the -PortNumber tag; both tags are padded with spaces on both sides.
        /// </summary>
        public const string PSE_SNMPCOMMUNITY = " -SNMPCommunity ";
        /// <summary>
        /// Same cmdlet as PSE_GET_PRINTER_PORT but without the trailing space.
        /// </summary>
        public const string PSE_GetPrinterPort = "Get-PrinterPort";
        
        public const string SelectedPresets = "PresetsFromDCU";
        /// <summary>
        /// USER_DEFINED_PDL and PRODUCT_CID_NAME are keys; the FORCE_PDL_* values are CID strings
        /// to store under PRODUCT_CID_NAME.
        /// </summary>
        public const string USER_DEFINED_PDL = "UserDefinedPDL";
        public const string PRODUCT_CID_NAME = "Config:Product_CID";
        /// <summary>
        /// There is one forced CID each for PS, PCL3 and PCLmS; PCL6 has none.
        /// </summary>
        public const string FORCE_PDL_PS_CID = "1284_CID_HPLJPDLV1";
        public const string FORCE_PDL_PCL3_CID = "1284_CID_HPIJCCAV1";
        public const string FORCE_PDL_PCLMS_CID = "1284_CID_HPLJPCLMSMV2";

        // CONSTANTS FOR PRINT TICKETS
        public const string InstallerPTFolder = "InstallerPrintTickets";
        /// <summary>
        /// Folder names that the file prefixes below are appended to.
        /// </summary>
        public const string MigrationPTFolder = "MigrationPrintTickets";
        /// <summary>
        /// Each prefix starts with a backslash and ends with an underscore, so InstallerPTFolder +
        /// DefaultPT + "q" gives "InstallerPrintTickets\IncomingPT_Default_q"; the caller supplies
        /// the rest of the file name.
        /// </summary>
        public const string DefaultPT = @"\IncomingPT_Default_";
        public const string UserPT = @"\IncomingPT_User_";
        public const string printCapability = @"\IncomingPC_";

        //Error Handling constants

        public const int errcodefail = 100;
        /// <summary>
        /// Exit codes: 0 means success, 100 a handled failure and 101 an exception.
        /// </summary>
        public const int errcodesucc = 0;
        public const int errcodeexc = 101;

        // driver names constants
        public const string PclDrivName = "IXVEVO Universal Printing PCL 6";
        /// <summary>
        /// Full driver names, matched exactly; each contains spaces.
        /// </summary>
        public const string PsDrivName = "IXVEVO Universal Printing PS";
        public const string NextGenPclDrivName = "IXVEVO Nextgen Universal Printing PCL6";
        /// <summary>
        /// Attribute keys for a queue description; QName holds the same text as PSE_NAME.
        /// </summary>
        public const string DriverName = "DriverName";
        public const string QName = "Name";
        public const string PortType = "PortType";
        public const string PortName = "PortName";
        public const string PortAddress = "PortAddress";
        public const string IsShared = "Shared";
        public const string ShareName = "ShareName";
        public const string PrintProc = "PrintProcessor";
        public const string Location = "Location";
        public const string Comment = "Comment";

        //NUP Features
        public const string NUpFeatureForUPD = "psk:JobNUpAllDocumentsContiguously";
        /// <summary>
        /// The NUp keyword differs between the two driver families, so the caller must pick the one
        /// that matches the installed driver.
        /// </summary>
        public const string NUpFeatureForChallis = "psk:DocumentNUp";
        public const string CopyCountFeatureForChallis = "psk:JobCopiesAllDocuments";
        
        // For Challis installation
        public const string XQattrib = "QueueAttributes";
        /// <summary>
        /// Element names for the QueueAttrib.xml and PreConfig.xml files; both file names are
        /// relative and resolve against the current directory.
        /// </summary>
        public const string XValue = "Value";
        public const string Xqueue = "Queue";
        public const string XQName = "QueueName";
        public const string XPath = "QueueAttrib.xml";
        public const string XPreConfigPath = "PreConfig.xml";
        /// <summary>
        /// A placeholder queue name.
        /// </summary>
        public const string TempQname = "temp";
        public const string PreConfigFeatures = "PreConfigFeatures";
        public const string FeatureName = "FeatureName";
        /// <summary>
        /// CurrentOption, FeatureType and IsLocked are fields of each preconfigured feature entry.
        /// </summary>
        public const string CurrentOption = "CurrentOption";
        public const string FeatureType = "FeatureType";
        public const string IsLocked = "IsLocked";
        
        /// <summary>
        /// The registry path has no hive, so the caller chooses the root key. It ends in a
        /// backslash for a printer name, and the sub-keys below start with one, e.g.
        /// ControlPrintersPath + "q" + PhysicalRegPath gives
        /// "SYSTEM\CurrentControlSet\Control\Print\Printers\q\DMCDriverData\Physical".
        /// </summary>
        public const string ControlPrintersPath =   @"SYSTEM\CurrentControlSet\Control\Print\Printers\";  //Registry key to read jobstoragelimit from

        public const string PhysicalRegPath = @"\DMCDriverData\Physical";  // Registy sub-key to write DCU inputs to and read from driver side
        /// <summary>
        /// DevModeRegPath and OptRegPath are sibling sub-keys under DMCDriverData\Printing.
        /// </summary>
        public const string DevModeRegPath = @"\DMCDriverData\Printing\DevModeItems";
        public const string OptRegPath = @"\DMCDriverData\Printing\OptItems"; 
        public const string PrintingLockRegPath = @"\DMCLockData\Printing"; // To store Locked features from DCU

        /// <summary>
        /// Lowercase selectors that pick between the physical and printing groups.
        /// </summary>
        public const string physical = "physical";
        public const string printing = "printing";

        public const string DuplexEdge = "DuplexEdge";            //In order to drive Duplex based features
        public const string Duplex = "Duplex";
        /// <summary>
        /// DuplexUnit with the value Installed marks the duplex hardware as present.
        /// </summary>
        public const string DuplexUnit = "DuplexUnit";
        public const string Installed = "Installed";

        public const string Fold = "Fold";        // This is to drive fold related features
        /// <summary>
        /// VFold and CFold are the two fold kinds, each with its own type and max-sheets config
        /// names.
        /// </summary>
        public const string VFold = "VFold";
        public const string CFold = "CFold";
        /// <summary>
        /// Each of these names ends with a space that is part of the value, so exact comparisons
        /// and concatenations keep it.
        /// </summary>
        public const string PC_VFoldType = "Config:PC_VFoldType ";
        public const string PC_CFoldType = "Config:PC_CFoldType ";
        public const string PC_VFoldMax = "Config:PC_VFoldMaxSheets ";
        public const string PC_CFoldMax = "Config:PC_CFoldMaxSheets ";

        /// <summary>
        /// Feature name for the shortcuts group.
        /// </summary>
        public const string PRINTINGSHORTCUTS = "PrintingShortcuts";

        // Constants for PreConfig features
        public const string FOLDMAXSHEETS = "Fold_Max Sheets Per Set";

        //Constants for JobstorageReleaseMode

        public const string NORMALSTORAGE = "Print Now";
        /// <summary>
        /// Release mode option texts; the sub-feature names use the "Release Mode_" prefix.
        /// </summary>
        public const string RELEASESTORAGE = "Release at Printer";
        public const string PINSTORAGE = "PIN Release";
        public const string SECUREENCRYPT = "Password Release";
        public const string STOREJOB = "Release Mode_Store Job";
        public const string RELEASEMODE = "Release Mode";
        public const string RELEASEMODEPIN = "Release Mode_PIN";
        public const string RELEASEMODEPASSWORD = "Release Mode_Password";
        public const string RELEASEMODEUSERNAME = "Release Mode_User Name";
        public const string RELEASEMODEJOBNAME = "Release Mode_Job Name";
        /// <summary>
        /// OFF and ON are plain words without a namespace prefix, unlike NS_ON and PSK_ON.
        /// </summary>
        public const string OFF = "Off";
        public const string ON = "On";
        public const string DEFAULTUSERNAME = "Current User Name";
        public const string DEFAULTJOBNAME = "Auto Job Name";
        /// <summary>
        /// The literal text "(null)", not a null reference.
        /// </summary>
        public const string NULLVALUE = "(null)";

        //Constants for scaling and resize
        public const string SCALEORRESIZE = "Scale or Resize";
        /// <summary>
        /// SCALEORRESIZE is the parent name, and the sub-feature names below take the "Scale or
        /// Resize_" prefix.
        /// </summary>
        public const string PRINTDOCON = "Print document on";
        public const string SCALEMANUALLY = "Scale Manually";
        public const string SCALEPAPERSIZE = "Scale or Resize_Paper Size";
        public const string SCALETOFIT = "Scale or Resize_Scale to fit";
        public const string SCALE = "Scale or Resize_Scale";

        //Constants for Inserting covers and blank pages

        public const string SPECIALPAGES = "Special Pages";
        /// <summary>
        /// Insert options for special pages, listing where each page may go: first, last, before or
        /// after given pages.
        /// </summary>
        public const string INSERTBLANKPAGES = "Insert Blank Pages";
        public const string FRONTCOVER = "Front Cover";
        public const string BACKCOVER = "Back Cover";
        public const string MEDIAEXCEPTION = "Media Exception";
        public const string BLANKORPREPRINTED = "Blank or Preprinted";
        public const string FIRSTPAGEOFJOB = "First Page of Job";
        public const string LASTPAGE = "Last Page";
        public const string BEFOREPAGE = "Before Page(s)";
        public const string AFTERPAGE = "After Page(s)";
        /// <summary>
        /// Both entries carry their own notes on how the driver reads them.
        /// </summary>
        public const string DEVICEMARGIN = "Device Margin";                  //Enable or Disable via DCU.   Driver side gets it from DCU
        public const string JOBDEVMARGIN = @"JobDeviceMarigin";              // Job Device Margin value of Off or On set via Enable Device Margin. Driver side gets it from Poijob,
        //if value is on, driver picks PrintinPreferences - Paper/Quality  - minimize printer margins

        // Constants for Custom Media sizes
        public const string CUSTOMPAPERSIZE = "Custom Paper Size";
        /// <summary>
        /// Display names for the custom size limits, with CUSTOMMAXSHEET and CUSTOMMINSHEET as the
        /// matching keys.
        /// </summary>
        public const string MAXW = "Maximum Sheet size(Width)";
        public const string MAXL = "Maximum Sheet size(Length)";
        public const string MINW = "Minimum Sheet size(Width)";
        public const string MINL = "Minimum Sheet size(Length)";
        public const string CUSTOMMAXSHEET = "Custom_MaximumSheetSize";
        public const string CUSTOMMINSHEET = "Custom_MinimumSheetSize";

        // Constants for Watermark feature
        public const string watermarks = "watermarks";
        /// <summary>
        /// Watermark Print Schema names; Watermark equals PSK_WATERMARK and WmName equals
        /// WMParamWmName, so either constant matches the same text.
        /// </summary>
        public const string Watermark = "psk:PageWatermark";
        public const string WMParamImagePath = "ns0000:PageWatermarkImageFile";
        public const string WMParamScaleWidth = "ns0000:PageWatermarkImageScaleWidth";
        public const string WMParamScaleHeight = "ns0000:PageWatermarkImageScaleHeight";
        public const string WMParamWmName = "ns0000:PageWatermarkName";
        /// <summary>
        /// Non-prefixed names for custom watermark entries and their display name.
        /// </summary>
        public const string WMCustomWM = "CustomWatermarks";
        public const string WmDisplayname = "displayname";
        public const string WmPlacement = "ns0000:Placement";
        public const string WmLayer = "psk:Layering";
        public const string WmName = "ns0000:PageWatermarkName";
        /// <summary>
        /// Text appearance parameters: font, outline, bold, italic, size, angle, color,
        /// transparency and direction.
        /// </summary>
        public const string WmTextText = "psk:PageWatermarkTextText";
        public const string WmFont = "ns0000:PageWatermarkTextFont";
        public const string WmOutlineFont = "ns0000:PageWatermarkTextOutline";
        public const string WmTextBold = "ns0000:PageWatermarkTextBold";
        public const string WmTextItalic = "ns0000:PageWatermarkTextItalic";
        public const string WmTextFontSize = "psk:PageWatermarkTextFontSize";
        public const string WmTextAngle = "psk:PageWatermarkTextAngle";
        public const string WmTextColor = "psk:PageWatermarkTextColor";
        public const string WMParamWmTransp = "psk:PageWatermarkTransparency";
        public const string WmTextRightToLeft = "ns0000:PageWatermarkTextRightToLeft";
        /// <summary>
        /// Horizontal and vertical placement offsets.
        /// </summary>
        public const string WMParamOffsetHor = "ns0000:PageWatermarkPlacementOffsetWidth";
        public const string WMParamOffsetVer = "ns0000:PageWatermarkPlacementOffsetHeight";
        public const string WmShade = "ns0000:PageWatermarkTextShade";
        /// <summary>
        /// Usage and FirstPageOnly control which pages get the watermark.
        /// </summary>
        public const string WmUsage = "ns0000:Usage";
        public const string WmFirstPageOnly = "ns0000:FirstPageOnly";

        //Constants for Policy feature
        public const string Policy = "Policy";
        /// <summary>
        /// Policy keys; False and True are lowercase text values, not bool.
        /// </summary>
        public const string PolicyID = "policyid";
        public const string PagedevSnp = "ns0000:PageDevmodeSnapshot";
        public const string Lock = "lock";
        public const string False = "false";
        public const string True = "true";

        //Constants for admin and user consent Feature
        public const string Consent = "AdminConsent";
        /// <summary>
        /// Consent texts matched exactly, including case.
        /// </summary>
        public const string DCU_Analytics = "Consent for Analytics";
        public const string DCU_DisableAnalytics = "Decline For All";
        

        /// <summary>
        /// Option texts for removing job commands: driver default, remove all or remove specific
        /// commands.
        /// </summary>
        public const string JobCmdsRem = "Job Commands Removal";
        public const string JobAccAttr = "Job Commands Removal_Job Accounting Attributes";
        public const string DriverDefault = "Driver Default";
        public const string RemAll = "Remove All";
        public const string RemSpecCmd = "Remove Specific Command";
        public const string RemSpec = "Remove Specific";
        public const string Rem = "Remove";

        //Job commands removal - Job Accouting attributes sub-features
        public const string UN = "Job Commands Removal_Job Accounting Attributes_User Name";
        /// <summary>
        /// Full sub-feature paths built from the job accounting attributes parent name plus "_" and
        /// the attribute.
        /// </summary>
        public const string HN = "Job Commands Removal_Job Accounting Attributes_Host Name";
        public const string DN = "Job Commands Removal_Job Accounting Attributes_Domain Name";
        public const string TimeStamp = "Job Commands Removal_Job Accounting Attributes_Time Stamp";
        public const string UUID = "Job Commands Removal_Job Accounting Attributes_UUID";
        public const string DeptAccCode = "Job Commands Removal_Job Accounting Attributes_Department Access Code";

    }
}
