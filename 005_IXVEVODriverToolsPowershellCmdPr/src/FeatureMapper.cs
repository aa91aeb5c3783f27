/*
 * Holds two static lookup tables that translate the feature and option names this tool accepts
 * into qualified names such as psk:PageMediaSize or Config:CONFIG_DuplexMode. It also holds a list
 * of the shortcut names accepted as presets. Both dictionaries start empty: loadFeatureMap and
 * loadOptionMap fill them, and each must run once before any lookup, because Dictionary.Add throws
 * ArgumentException when a key is already present. Some entries give an XML Schema type
 * (xsd:string, xsd:integer) instead of a name, and some optionMap results are themselves
 * featureMap keys, so lookups can be chained. Lookups are case-sensitive and one-way: several keys
 * share one value, so a value cannot be turned back into a unique key.
 */
using System.Collections.Generic;

namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{
    /// <summary>
    /// Every member is public and static, so the tables are shared by the whole process and any
    /// caller can read or alter them. Outside the load methods, the field initializers are the only
    /// place that puts data in.
    /// </summary>
    public static class FeatureMapper
    {
        /// <summary>
        /// Keys are plain feature names, except that the cover and blank-sheet entries use an
        /// already-qualified name. Values are prefix:LocalName strings, or an xsd type. The default
        /// comparer is used, so 'Collate' and 'collate' are different keys. An unmapped name finds
        /// nothing: the indexer throws KeyNotFoundException and TryGetValue returns false.
        /// </summary>
        public static Dictionary<string, string > featureMap = new Dictionary<string, string>();
        /// <summary>
        /// One flat table holds the choices of every feature, so an option name must be unique
        /// across all features; on/off pairs therefore carry the feature in the key (CollateOn,
        /// RotateOff), and only one plain On and one plain Off exist. The same word can mean
        /// different things here and in featureMap: Tray3 gives ns0000:Tray3 here but
        /// Config:CONFIG_Tray3 there.
        /// </summary>
        public static Dictionary<string, string > optionMap = new Dictionary<string, string>();
        /// <summary>
        /// Nine shortcut names, filled when the type is initialized rather than by a load method.
        /// Each one is also a key in loadOptionMap, so after that method has run,
        /// optionMap["Labels"] gives "_Labels".
        /// </summary>
        public static List<string> Presets = new List<string>() { "Eco-print (Two-sided Printing)", "Labels", "CardStockHeavy", "Transparencies", "Booklet Printing", "General Everyday Printing", "Snapshot Photos", "GlossyPresentation", "Envelopes" };

        /// <summary>
        /// Must run once before featureMap is read. A second call throws ArgumentException at the
        /// first Add, because 'DuplexUnit' is already present, so the map is left as it was. The
        /// prefix is part of each value and is returned as is.
        /// </summary>
        public static void loadFeatureMap()
        {
            // Every key ending in Unit resolves to a Config: name, while the related names without
            // Unit resolve to psk: keywords. For example, DuplexUnit gives
            // Config:CONFIG_DuplexMode but Duplex gives psk:JobDuplexAllDocumentsContiguously.
            featureMap.Add("DuplexUnit", "Config:CONFIG_DuplexMode");
            featureMap.Add("StaplingUnit", "Config:CONFIG_StapleMode");
            // psk: values are Print Schema keyword names, so their spelling, including the Job,
            // Document or Page part, must match the schema exactly.
            featureMap.Add("Stapling", "psk:JobStapleAllDocuments");
            featureMap.Add("Duplex", "psk:JobDuplexAllDocumentsContiguously");
            featureMap.Add("Collate", "psk:DocumentCollate");
            featureMap.Add("ColorMode", "psk:PageOutputColor");
            featureMap.Add("PaperSize", "psk:PageMediaSize");
            featureMap.Add("Punching", "psk:DocumentHolePunch");
            featureMap.Add("PunchUnit", "Config:CONFIG_PunchMode");
            featureMap.Add("MediaType", "psk:PageMediaType");
            // PrintQuality resolves to an ns0000: name, not to psk:PageResolution; that value
            // belongs to the separate Resolution key further down.
            featureMap.Add("PrintQuality", "ns0000:JobUserResolution");
            featureMap.Add("VFoldUnit", "Config:CONFIG_VFoldMode");
            featureMap.Add("CFoldUnit", "Config:CONFIG_CFoldMode");
            featureMap.Add("BookletMakerUnit", "Config:CONFIG_FoldAndStitchMode");
            featureMap.Add("ColorModeDeviceSettings", "Config:CONFIG_ColorOrMonoPrinter");
            featureMap.Add("OptionalOutputBin", "Config:CONFIG_OutputBinMode");
            // This is the only value in this method without a prefix, so splitting it on ':'
            // yields a single part.
            featureMap.Add("PRINT_AUTO_CONFIG", "AutoConfiguration");
            // Only Tray3 to Tray10 are keys here; optionMap also has Tray1 and Tray2.
            featureMap.Add("Tray3", "Config:CONFIG_Tray3");
            featureMap.Add("Tray4", "Config:CONFIG_Tray4");
            featureMap.Add("Tray5", "Config:CONFIG_Tray5");
            featureMap.Add("Tray6", "Config:CONFIG_Tray6");
            featureMap.Add("Tray7", "Config:CONFIG_Tray7");
            featureMap.Add("Tray8", "Config:CONFIG_Tray8");
            featureMap.Add("Tray9", "Config:CONFIG_Tray9");
            featureMap.Add("Tray10", "Config:CONFIG_Tray10");
            featureMap.Add("EnvelopeFeeder", "Config:CONFIG_envfeed");
            featureMap.Add("MopierMode", "Config:CONFIG_DeviceCollationControl");
            featureMap.Add("JobStorage", "Config:CONFIG_JobStorage");
            // SecurePrint and SecurePrinting are different keys. This one gives a Config: name,
            // SecurePrinting below gives ns0000:JobStoragePrivateSecure, and SecurePrinting is
            // also an optionMap key with yet another value.
            featureMap.Add("SecurePrint", "Config:CONFIG_JobStorageEncryptionControl");
            featureMap.Add("Orientation", "psk:PageOrientation");
            featureMap.Add("OutputBin", "psk:JobOutputBin");
            featureMap.Add("InputBin", "psk:PageInputBin");
            featureMap.Add("Fold", "ns0000:JobFinishingFolding");
            featureMap.Add("Resolution", "psk:PageResolution");
            featureMap.Add("BookletPrinting", "psk:DocumentBinding");
            featureMap.Add("PageOrder", "psk:JobPageOrder");
            // Composite keys join a parent key, an underscore and a sub-setting name. The part
            // before the underscore (Fold here; NUpChoice, Scale or Resize, Watermarks and Release
            // Mode below) is itself a key. The composite maps to its own separate name, not to
            // anything built from the parent's value. Spaces are part of the key and must be
            // passed exactly.
            featureMap.Add("Fold_Max Sheets Per Set", "ns0000:DocumentFoldSheetsPerSet");
            featureMap.Add("NUpChoice", "psk:DocumentNUp");
            featureMap.Add("Special Pages", "ns0000:PageSpecial");
            // SecurePrinting, JobRetentionModeChoice and Release Mode all give
            // ns0000:JobStoragePrivateSecure, so that value alone cannot tell which of the three
            // names was used.
            featureMap.Add("SecurePrinting", "ns0000:JobStoragePrivateSecure");
            featureMap.Add("JobRetentionModeChoice", "ns0000:JobStoragePrivateSecure");
            featureMap.Add("Watermarks", "psk:PageWatermark");
            // This sub-setting gives the generic ns0000:Usage. In optionMap, WMF_True gives
            // ns0000:FirstPageOnly and WMF_False gives ns0000:AllPages.
            featureMap.Add("Watermarks_WMFirstPageOnly", "ns0000:Usage");
            featureMap.Add("EdgeToEdgePrintingUnit", "Config:CONFIG_EdgetoEdgeControl");
            featureMap.Add("EdgeToEdgePrint", "ns0000:DocumentMargins");
            featureMap.Add("Rotateby180degrees", "ns0000:PageRotate180");
            featureMap.Add("Scale or Resize", "psk:PageScaling");
            featureMap.Add("Scale or Resize_Paper Size", "ns0000:TargetMediaSize1");
            // Scale or Resize_Scale and ScaleChoice further down both give psk:PageScalingScale,
            // another value reached by two keys.
            featureMap.Add("Scale or Resize_Scale", "psk:PageScalingScale");
            featureMap.Add("PrintAllTextasBlack", "ns0000:PageBlackText");
            featureMap.Add("HPEasycolor", "ns0000:DocumentHPEasyColor");
            featureMap.Add("RasterCompression", "ns0000:DocumentRasterCompression");
            featureMap.Add("NeutralGrays", "ns0000:PageColorCorrectionGrays");
            featureMap.Add("Halftone", "ns0000:JobColorCorrectionHalftone");
            featureMap.Add("RGBColorTheme", "ns0000:DocumentRGBColor");
            featureMap.Add("EdgeControl", "ns0000:PageGeneralEdgeControl");
            featureMap.Add("CopyCount", "psk:JobCopiesAllDocuments");
            featureMap.Add("JobAccounting", "Config:CONFIG_EmbeddedJobAccounting");
            featureMap.Add("TabPrinting", "Config:CONFIG_TabPrintingControl");
            featureMap.Add("AccountingType", "ns0000:DocumentEJAMode");
            featureMap.Add("ScaleChoice", "psk:PageScalingScale");
            featureMap.Add("AlwaysPromptWhenPrinting", "ns0000:DocumentEJAUserAccessCode");
            // Its value is ns0000:SelectedPreset. The Presets names are optionMap keys whose
            // values have a leading underscore and no prefix, such as _EcoSmart.
            featureMap.Add("PrintingShortcuts", "ns0000:SelectedPreset");
            featureMap.Add("NUpChoice_NUpPageOrderChoice", "psk:PresentationDirection");
            featureMap.Add("NUpChoice_NUpBordersChoice", "ns0000:NUpBorders");
            // Each Release Mode sub-setting maps to its own ns0000:JobStorage... name, while the
            // parent shares its value with SecurePrinting.
            featureMap.Add("Release Mode_Store Job", "ns0000:JobStorageStore");
            featureMap.Add("Release Mode", "ns0000:JobStoragePrivateSecure");
            featureMap.Add("Release Mode_PIN", "ns0000:JobStoragePIN");
            featureMap.Add("Release Mode_User Name", "ns0000:JobStorageUserName");
            featureMap.Add("Release Mode_Job Name", "ns0000:JobStorageJobName");
            featureMap.Add("Release Mode_Password", "ns0000:JobStoragePassword");
            // ProductCID and ProductModel give Config: names; the 1284_CID_ and Product_ keys in
            // optionMap give ns0000: names.
            featureMap.Add("ProductCID", "Config:Product_CID");
            featureMap.Add("ProductModel", "Config:Product_Model");
            // From here on, the key is already a qualified ns0000: name and the value is an XML
            // Schema type: xsd:integer for widths and heights, xsd:string for bins, types and size
            // names. Traced: optionMap["ns0000:CoverFrontPageMediaSizeWidth"] is
            // "ns0000:DocumentCoverFrontPageMediaSizeWidth", and featureMap of that is
            // "xsd:integer".
            featureMap.Add("ns0000:DocumentCoverFrontPageMediaInputBin", "xsd:string");
            featureMap.Add("ns0000:DocumentCoverFrontPageMediaType", "xsd:string");
            featureMap.Add("ns0000:DocumentCoverFrontPageMediaSizeName", "xsd:string");
            featureMap.Add("ns0000:DocumentCoverFrontPageMediaSizeWidth", "xsd:integer");
            featureMap.Add("ns0000:DocumentCoverFrontPageMediaSizeHeight", "xsd:integer");
            featureMap.Add("ns0000:DocumentCoverBackPageMediaInputBin", "xsd:string");
            featureMap.Add("ns0000:DocumentCoverBackPageMediaType", "xsd:string");
            featureMap.Add("ns0000:DocumentCoverBackPageMediaSizeName", "xsd:string");
            featureMap.Add("ns0000:DocumentCoverBackPageMediaSizeWidth", "xsd:integer");
            featureMap.Add("ns0000:DocumentCoverBackPageMediaSizeHeight", "xsd:integer");
            // Before is typed xsd:integer, like the sizes, while ApplyPageRange below is
            // xsd:string, so a page range is carried as text.
            featureMap.Add("ns0000:BlankSheetExceptionBefore", "xsd:integer");
            featureMap.Add("ns0000:BlankSheetExceptionPageMediaSizeName", "xsd:string");
            featureMap.Add("ns0000:BlankSheetExceptionPageMediaSizeWidth", "xsd:integer");
            featureMap.Add("ns0000:BlankSheetExceptionPageMediaSizeHeight", "xsd:integer");
            featureMap.Add("ns0000:BlankSheetExceptionPageMediaType", "xsd:string");
            featureMap.Add("ns0000:BlankSheetExceptionPageMediaInputBin", "xsd:string");
            featureMap.Add("ns0000:BlankSheetExceptionUsageApplyPageRange", "xsd:string");
            // Here Off and On give ns0000:Off and ns0000:On. In optionMap, Off gives psk:None
            // while On gives ns0000:On, so the same word resolves differently depending on which
            // table is asked.
            featureMap.Add("Off", "ns0000:Off");
            featureMap.Add("On", "ns0000:On");
            // Keys with spaces such as this one must match character for character, including
            // case.
            featureMap.Add("Job Commands Removal", "ns0000:JobCommandsRemoval");

        }

        /// <summary>
        /// Must run once before optionMap is read; like loadFeatureMap, a second call throws
        /// ArgumentException at the first Add ('One Sided'). Most values are psk: or ns0000: names,
        /// but some are bare numerals, bare underscore names or unprefixed names.
        /// </summary>
        public static void loadOptionMap()
        {
            // Duplex choices: the keys contain spaces, and the values are the three psk: duplex
            // keywords.
            optionMap.Add("One Sided", "psk:OneSided");
            optionMap.Add("Two Sided Short Edge", "psk:TwoSidedShortEdge");
            optionMap.Add("Two Sided Long Edge", "psk:TwoSidedLongEdge");
            // None, Off, Printactualsize and PrintAllBlackOff all give psk:None, so psk:None alone
            // cannot say which choice produced it.
            optionMap.Add("None", "psk:None");
            // Staple choices mix prefixes. StapleTopLeft, StapleTopRight, the four plain Dual
            // positions and SaddleStitch give psk: values. Staple1, the Triple variants and both
            // TopOrLeft variants give ns0000: values.
            optionMap.Add("Staple1", "ns0000:Staple1");
            optionMap.Add("StapleTopLeft", "psk:StapleTopLeft");
            optionMap.Add("StapleTopRight", "psk:StapleTopRight");
            optionMap.Add("StapleDualLeft", "psk:StapleDualLeft");
            optionMap.Add("StapleDualRight", "psk:StapleDualRight");
            optionMap.Add("StapleDualTop", "psk:StapleDualTop");
            optionMap.Add("StapleDualBottom", "psk:StapleDualBottom");
            optionMap.Add("StapleDualTopOrLeft", "ns0000:StapleDualTopOrLeft");
            optionMap.Add("StapleTripleLeft", "ns0000:StapleTripleLeft");
            optionMap.Add("StapleTripleRight", "ns0000:StapleTripleRight");
            optionMap.Add("StapleTripleTop", "ns0000:StapleTripleTop");
            optionMap.Add("StapleTripleBottom", "ns0000:StapleTripleBottom");
            optionMap.Add("StapleTripleTopOrLeft", "ns0000:StapleTripleTopOrLeft");
            optionMap.Add("SaddleStitch", "psk:SaddleStitch");
            // 'Color' and the lower-case 'color' further down are separate keys under the
            // case-sensitive comparer: 'Color' gives psk:Color, while 'color' gives ns0000:color.
            optionMap.Add("Color", "psk:Color");
            // Key and value names differ here: Black Only gives psk:Monochrome, and High Quality
            // CMYK Grayscale gives psk:Grayscale.
            optionMap.Add("Black Only", "psk:Monochrome");
            optionMap.Add("High Quality CMYK Grayscale", "psk:Grayscale");
            // Paper sizes take either psk: or ns0000:, and in this block the key always equals the
            // value's local part. Adding a size is therefore mainly a matter of choosing the right
            // prefix.
            optionMap.Add("NorthAmericaLetter", "psk:NorthAmericaLetter");
            optionMap.Add("NorthAmericaLegal", "psk:NorthAmericaLegal");
            optionMap.Add("NorthAmericaExecutive", "psk:NorthAmericaExecutive");
            optionMap.Add("NorthAmericaStatement", "psk:NorthAmericaStatement");
            optionMap.Add("NorthAmericaGermanLegalFanfold", "psk:NorthAmericaGermanLegalFanfold");
            optionMap.Add("NorthAmerica11x17", "psk:NorthAmerica11x17");
            optionMap.Add("NA12X18", "ns0000:NA12X18");
            optionMap.Add("INDEX3X5", "ns0000:INDEX3X5");
            optionMap.Add("INDEX4X6", "ns0000:INDEX4X6");
            optionMap.Add("INDEX5X7", "ns0000:INDEX5X7");
            optionMap.Add("INDEX5X8", "ns0000:INDEX5X8");
            optionMap.Add("ISOA3", "psk:ISOA3");
            optionMap.Add("ISOA4", "psk:ISOA4");
            optionMap.Add("ISOA5", "psk:ISOA5");
            optionMap.Add("ISOA6", "psk:ISOA6");
            optionMap.Add("RA3", "ns0000:RA3");
            optionMap.Add("SRA3", "ns0000:SRA3");
            optionMap.Add("RA4", "ns0000:RA4");
            optionMap.Add("SRA4", "ns0000:SRA4");
            optionMap.Add("JISB4", "psk:JISB4");
            optionMap.Add("JISB5", "psk:JISB5");
            optionMap.Add("JISB6", "psk:JISB6");
            optionMap.Add("INDEX9X13", "ns0000:INDEX9X13");
            optionMap.Add("INDEX10X15", "ns0000:INDEX10X15");
            optionMap.Add("OFFICIO216X340MM", "ns0000:OFFICIO216X340MM");
            optionMap.Add("ROC8K270X390", "ns0000:ROC8K270X390");
            optionMap.Add("ROC16K195X270", "ns0000:ROC16K195X270");
            optionMap.Add("ROC8K260X368", "ns0000:ROC8K260X368");
            optionMap.Add("ROC16K184X260", "ns0000:ROC16K184X260");
            optionMap.Add("ROC8K273X394", "ns0000:ROC8K273X394");
            optionMap.Add("ROC16K197X273", "ns0000:ROC16K197X273");
            optionMap.Add("JapanHagakiPostcard", "psk:JapanHagakiPostcard");
            optionMap.Add("JapanDoubleHagakiPostcardRotated", "psk:JapanDoubleHagakiPostcardRotated");
            optionMap.Add("NorthAmericaNumber9Envelope", "psk:NorthAmericaNumber9Envelope");
            optionMap.Add("NorthAmericaNumber10Envelope", "psk:NorthAmericaNumber10Envelope");
            optionMap.Add("NorthAmericaMonarchEnvelope", "psk:NorthAmericaMonarchEnvelope");
            optionMap.Add("ISOB5Envelope", "psk:ISOB5Envelope");
            optionMap.Add("ISOC5Envelope", "psk:ISOC5Envelope");
            optionMap.Add("ISOC6Envelope", "psk:ISOC6Envelope");
            optionMap.Add("ISODLEnvelope", "psk:ISODLEnvelope");
            optionMap.Add("JapanChou3Envelope", "psk:JapanChou3Envelope");
            optionMap.Add("JapanChou4Envelope", "psk:JapanChou4Envelope");
            optionMap.Add("OFFICIO216X343MM", "ns0000:OFFICIO216X343MM");
            optionMap.Add("OFFICIO216X347MM", "ns0000:OFFICIO216X347MM");
            // LeftEdge, RightEdge and TopEdge give psk: values; there is no BottomEdge key.
            optionMap.Add("LeftEdge", "psk:LeftEdge");
            optionMap.Add("RightEdge", "psk:RightEdge");
            optionMap.Add("TopEdge", "psk:TopEdge");
            // Each punch key gives ns0000: followed by the key unchanged.
            optionMap.Add("Punch2BottomUS", "ns0000:Punch2BottomUS");
            optionMap.Add("Punch2LeftOrTopUS", "ns0000:Punch2LeftOrTopUS");
            optionMap.Add("Punch3LeftUS", "ns0000:Punch3LeftUS");
            optionMap.Add("Punch3RightUS", "ns0000:Punch3RightUS");
            optionMap.Add("Punch3TopUS", "ns0000:Punch3TopUS");
            optionMap.Add("Punch3BottomUS", "ns0000:Punch3BottomUS");
            optionMap.Add("Punch3LeftOrTopUS", "ns0000:Punch3LeftOrTopUS");
            optionMap.Add("Punch4LeftDIN", "ns0000:Punch4LeftDIN");
            optionMap.Add("Punch4RightDIN", "ns0000:Punch4RightDIN");
            optionMap.Add("Punch4TopDIN", "ns0000:Punch4TopDIN");
            optionMap.Add("Punch4BottomDIN", "ns0000:Punch4BottomDIN");
            optionMap.Add("Punch4LeftOrTopDIN", "ns0000:Punch4LeftOrTopDIN");
            optionMap.Add("Punch4LeftSWD", "ns0000:Punch4LeftSWD");
            optionMap.Add("Punch4RightSWD", "ns0000:Punch4RightSWD");
            optionMap.Add("Punch4TopSWD", "ns0000:Punch4TopSWD");
            optionMap.Add("Punch4BottomSWD", "ns0000:Punch4BottomSWD");
            optionMap.Add("Punch4LeftOrTopSWD", "ns0000:Punch4LeftOrTopSWD");
            // Media types: AutoSelect, Plain, Bond, CardStock, Label and EnvelopePlain give psk:
            // values. Every other media key gives ns0000: plus the key with its own casing, such
            // as light or midweight.
            optionMap.Add("AutoSelect", "psk:AutoSelect");
            optionMap.Add("Plain", "psk:Plain");
            optionMap.Add("HPEcoSMARTLite", "ns0000:HPEcoSMARTLite");
            optionMap.Add("HPLaserJet90gsm", "ns0000:HPLaserJet90gsm");
            optionMap.Add("light", "ns0000:light");
            optionMap.Add("intermediate", "ns0000:intermediate");
            optionMap.Add("Bond", "psk:Bond");
            optionMap.Add("recycled", "ns0000:recycled");
            optionMap.Add("HPColorLaser105gsm", "ns0000:HPColorLaser105gsm");
            optionMap.Add("HPPremium_120gsm", "ns0000:HPPremium_120gsm");
            optionMap.Add("HPPremiumPresentationMatte", "ns0000:HPPremiumPresentationMatte");
            optionMap.Add("HPPresentationSoftGloss120gsm", "ns0000:HPPresentationSoftGloss120gsm");
            optionMap.Add("HPProfessionalSoftGloss120gsm", "ns0000:HPProfessionalSoftGloss120gsm");
            optionMap.Add("HPProfessionalGlossy130gsm", "ns0000:HPProfessionalGlossy130gsm");
            optionMap.Add("HPPremiumInkjet", "ns0000:HPPremiumInkjet");
            optionMap.Add("midweight", "ns0000:midweight");
            optionMap.Add("heavy", "ns0000:heavy");
            optionMap.Add("midweightGlossy", "ns0000:midweightGlossy");
            optionMap.Add("heavyGlossy", "ns0000:heavyGlossy");
            optionMap.Add("thickPlain", "ns0000:thickPlain");
            optionMap.Add("matte", "ns0000:matte");
            optionMap.Add("HPSuperiorMatte160gsm", "ns0000:HPSuperiorMatte160gsm");
            optionMap.Add("HPSuperiorGlossy160gsm", "ns0000:HPSuperiorGlossy160gsm");
            optionMap.Add("HPTrifoldBrochureGlossy", "ns0000:HPTrifoldBrochureGlossy");
            optionMap.Add("HPBrochureMatte180gsm", "ns0000:HPBrochureMatte180gsm");
            optionMap.Add("HPBrochureGlossy180gsm", "ns0000:HPBrochureGlossy180gsm");
            optionMap.Add("extraHeavy", "ns0000:extraHeavy");
            optionMap.Add("extraHeavyGloss", "ns0000:extraHeavyGloss");
            optionMap.Add("matteBrochure", "ns0000:matteBrochure");
            optionMap.Add("HPBrochureAndFlyerPaperMatte", "ns0000:HPBrochureAndFlyerPaperMatte");
            optionMap.Add("HPGlossyEdgeline180g", "ns0000:HPGlossyEdgeline180g");
            optionMap.Add("HPTrifoldBrochureGlossy180gsm", "ns0000:HPTrifoldBrochureGlossy180gsm");
            optionMap.Add("HPMatteCover200gsm", "ns0000:HPMatteCover200gsm");
            optionMap.Add("HPMattePhoto200gsm", "ns0000:HPMattePhoto200gsm");
            optionMap.Add("HPGlossPhoto220gsm", "ns0000:HPGlossPhoto220gsm");
            optionMap.Add("HPGlossPhoto220gsmFasterPrinting", "ns0000:HPGlossPhoto220gsmFasterPrinting");
            optionMap.Add("HPGlossPhoto220gsmHigherGloss", "ns0000:HPGlossPhoto220gsmHigherGloss");
            optionMap.Add("HPEverydayPhotoMatte", "ns0000:HPEverydayPhotoMatte");
            optionMap.Add("HPAdvancedPhoto", "ns0000:HPAdvancedPhoto");
            optionMap.Add("HPPremiumPlusPhoto", "ns0000:HPPremiumPlusPhoto");
            optionMap.Add("photoOther", "ns0000:photoOther");
            optionMap.Add("cardstockGeneral", "ns0000:cardstockGeneral");
            optionMap.Add("CardStock", "psk:CardStock");
            optionMap.Add("cardstockGlossy", "ns0000:cardstockGlossy");
            optionMap.Add("matteCover", "ns0000:matteCover");
            optionMap.Add("HPPremiumInkjetTransparency", "ns0000:HPPremiumInkjetTransparency");
            optionMap.Add("transparencyColorLaser", "ns0000:transparencyColorLaser");
            optionMap.Add("transparencyMonoLaser", "ns0000:transparencyMonoLaser");
            optionMap.Add("transparencyOther", "ns0000:transparencyOther");
            optionMap.Add("Label", "psk:Label");
            optionMap.Add("ShelfEdgeLabels", "ns0000:ShelfEdgeLabels");
            optionMap.Add("stationeryletterhead", "ns0000:stationeryletterhead");
            optionMap.Add("EnvelopePlain", "psk:EnvelopePlain");
            optionMap.Add("HeavyEnvelope", "ns0000:HeavyEnvelope");
            optionMap.Add("stationerypreprinted", "ns0000:stationerypreprinted");
            optionMap.Add("stationeryprepunched", "ns0000:stationeryprepunched");
            optionMap.Add("color", "ns0000:color");
            optionMap.Add("rough", "ns0000:rough");
            optionMap.Add("heavyRough", "ns0000:heavyRough");
            optionMap.Add("vellum", "ns0000:vellum");
            optionMap.Add("tab", "ns0000:tab");
            optionMap.Add("toughPaper", "ns0000:toughPaper");
            optionMap.Add("filmOpaque", "ns0000:filmOpaque");
            optionMap.Add("lightRough", "ns0000:lightRough");
            optionMap.Add("lightBond", "ns0000:lightBond");
            optionMap.Add("Paperboard", "ns0000:Paperboard");
            optionMap.Add("heavyPaperboard", "ns0000:heavyPaperboard");
            optionMap.Add("lightPaperboard", "ns0000:lightPaperboard");
            // Print-quality keys do not always match their values: PQNormalLaser gives
            // ns0000:Normal, PQMaxLaser gives ns0000:FineLines_MaxDPI and PQDraftLaser gives
            // ns0000:QuickView_Draft. The other PQ keys map to their own name.
            optionMap.Add("PQDefault", "ns0000:PQDefault");
            optionMap.Add("PQNormalLaser", "ns0000:Normal");
            optionMap.Add("PQBestLaser", "ns0000:PQBestLaser");
            optionMap.Add("PQMaxLaser", "ns0000:FineLines_MaxDPI");
            optionMap.Add("PQDraftLaser", "ns0000:QuickView_Draft");
            optionMap.Add("PQDraftPageWide", "ns0000:PQDraftPageWide");
            optionMap.Add("PQNormalPageWide", "ns0000:PQNormalPageWide");
            optionMap.Add("PQBestPageWide", "ns0000:PQBestPageWide");
            optionMap.Add("PQMaxPageWide", "ns0000:PQMaxPageWide");
            optionMap.Add("PQEconomode", "ns0000:PQEconomode");
            // General Draft to General Max give the shorter names ns0000:PQDraft to ns0000:PQMax,
            // distinct from the PQ...Laser and PQ...PageWide values above.
            optionMap.Add("General Draft", "ns0000:PQDraft");
            optionMap.Add("General Normal", "ns0000:PQNormal");
            optionMap.Add("General Best", "ns0000:PQBest");
            optionMap.Add("General Max", "ns0000:PQMax");
            optionMap.Add("Portrait", "psk:Portrait");
            optionMap.Add("Landscape", "psk:Landscape");
            optionMap.Add("AutomaticallySelect", "ns0000:AutomaticallySelect");
            optionMap.Add("PC_StandardBin", "ns0000:PC_StandardBin");
            // Two alternate-bin keys give two different values: the parenthesised key gives
            // ns0000:PC_EngineOptionalBin1, and AlternateBin gives ns0000:PC_AlternateBinFaceUp.
            optionMap.Add("Alternate Bin (Engine Alternate Bin)", "ns0000:PC_EngineOptionalBin1");
            optionMap.Add("AlternateBin", "ns0000:PC_AlternateBinFaceUp");
            optionMap.Add("PC_OutputBin1", "ns0000:PC_OutputBin1");
            optionMap.Add("PC_OutputBin2", "ns0000:PC_OutputBin2");
            optionMap.Add("PC_OutputBin3", "ns0000:PC_OutputBin3");
            optionMap.Add("PC_OutputBin4", "ns0000:PC_OutputBin4");
            optionMap.Add("PC_OutputBin5", "ns0000:PC_OutputBin5");
            optionMap.Add("PC_OutputBin6", "ns0000:PC_OutputBin6");
            optionMap.Add("PC_OutputBin7", "ns0000:PC_OutputBin7");
            optionMap.Add("PC_OutputBin8", "ns0000:PC_OutputBin8");
            optionMap.Add("PC_STACKER", "ns0000:PC_STACKER");
            optionMap.Add("PC_SEPERATOR", "ns0000:PC_SEPERATOR");
            optionMap.Add("PC_COLLATOR", "ns0000:PC_COLLATOR");
            // These bin names map to themselves with no prefix, so their values contain no colon,
            // unlike the PC_ values above.
            optionMap.Add("HP2BinMailBox", "HP2BinMailBox");
            optionMap.Add("HP3BinMailBox", "HP3BinMailBox");
            optionMap.Add("HP5BinMailBox", "HP5BinMailBox");
            optionMap.Add("HP8BinMailBox", "HP8BinMailBox");
            optionMap.Add("HPStackerBin", "HPStackerBin");
            optionMap.Add("HPCollatorBin", "HPCollatorBin");
            optionMap.Add("HPJobSeparator", "HPJobSeparator");
            optionMap.Add("OptionalAlternateBin", "OptionalAlternateBin");
            optionMap.Add("StandardAlternateBin", "StandardAlternateBin");
            optionMap.Add("StandardBin", "StandardBin");
            // PrinterAutoSelect gives ns0000:UsePrinterSetting, a value different from both
            // AutoSelect (psk:AutoSelect) and AutomaticallySelect (ns0000:AutomaticallySelect).
            optionMap.Add("PrinterAutoSelect", "ns0000:UsePrinterSetting");
            optionMap.Add("Manual", "psk:Manual");
            optionMap.Add("Tray1", "ns0000:Tray1");
            optionMap.Add("Tray2", "ns0000:Tray2");
            optionMap.Add("Tray3", "ns0000:Tray3");
            optionMap.Add("Tray4", "ns0000:Tray4");
            optionMap.Add("Tray5", "ns0000:Tray5");
            optionMap.Add("Tray6", "ns0000:Tray6");
            optionMap.Add("Tray7", "ns0000:Tray7");
            optionMap.Add("Tray8", "ns0000:Tray8");
            optionMap.Add("Tray9", "ns0000:Tray9");
            optionMap.Add("Tray10", "ns0000:Tray10");
            // EnvFeed gives ns0000:envFeed with a lower-case e, so the value is not simply the key
            // with a prefix.
            optionMap.Add("EnvFeed", "ns0000:envFeed");
            optionMap.Add("FoldOff", "ns0000:FoldOff");
            // Fold choices append Set to the key, so InwardVFold gives ns0000:InwardVFoldSet;
            // FoldOff keeps its own name.
            optionMap.Add("InwardCFoldLeftOrUp", "ns0000:InwardCFoldLeftOrUpSet");
            optionMap.Add("InwardCFoldRightOrDown", "ns0000:InwardCFoldRightOrDownSet");
            optionMap.Add("OutwardCFoldLeftOrUp", "ns0000:OutwardCFoldLeftOrUpSet");
            optionMap.Add("OutwardCFoldRightOrDown", "ns0000:OutwardCFoldRightOrDownSet");
            optionMap.Add("InwardVFold", "ns0000:InwardVFoldSet");
            optionMap.Add("OutwardVFold", "ns0000:OutwardVFoldSet");
            // Keys that start with a digit get an underscore before the local part: 600dpi gives
            // ns0000:_600dpi.
            optionMap.Add("600dpi", "ns0000:_600dpi");
            optionMap.Add("1200dpi", "ns0000:_1200dpi");
            optionMap.Add("300dpi", "ns0000:_300dpi");
            optionMap.Add("Off", "psk:None");
            optionMap.Add("Booklet", "psk:Booklet");
            optionMap.Add("JapaneseBooklet", "ns0000:JapaneseBooklet");
            // Reverse and BacktoFront further down both give psk:Reverse.
            optionMap.Add("Reverse", "psk:Reverse");
            // Digit keys 0 to 5 get the same underscore, so "3" gives ns0000:_3. The keys are
            // strings, so a number must be converted to text before lookup, and "6" is not a key.
            optionMap.Add("0", "ns0000:_0");
            optionMap.Add("1", "ns0000:_1");
            optionMap.Add("2", "ns0000:_2");
            optionMap.Add("3", "ns0000:_3");
            optionMap.Add("4", "ns0000:_4");
            optionMap.Add("5", "ns0000:_5");
            // These counts come back as bare numerals with no prefix or underscore, unlike the
            // digit keys above: TwoUp gives "2". Only 1, 2, 4, 6, 9 and 16 have keys.
            optionMap.Add("OneUp", "1");
            optionMap.Add("TwoUp", "2");
            optionMap.Add("FourUp", "4");
            optionMap.Add("SixUp", "6");
            optionMap.Add("NineUp", "9");
            optionMap.Add("SixteenUp", "16");
            // These are the nine Presets names, each giving a leading-underscore value with no
            // prefix. The key must match the Presets entry exactly: 'Eco-print (Two-sided
            // Printing)' gives '_EcoSmart'.
            optionMap.Add("Eco-print (Two-sided Printing)", "_EcoSmart");
            optionMap.Add("Labels", "_Labels");
            optionMap.Add("Booklet Printing", "_BookletPrint");
            optionMap.Add("General Everyday Printing", "_GeneralPrint_PCL6");
            optionMap.Add("Snapshot Photos", "_SnapShotPhoto");
            optionMap.Add("Transparencies", "_Transparencies");
            optionMap.Add("GlossyPresentation", "_GlossyPresentation");
            optionMap.Add("Envelopes", "_Envelope_PCL6");
            optionMap.Add("CardStockHeavy", "_CardStockHeavy");
            // Job-storage choices come in pairs: PINtoPrintType and PIN Release both give
            // ns0000:PrivateSecurePINtoPrint, and SecurePrinting and Password Release both give
            // ns0000:PrivateSecureEncryptJob.
            optionMap.Add("PINtoPrintType", "ns0000:PrivateSecurePINtoPrint");
            optionMap.Add("Print Now", "ns0000:PrivateSecureOff");
            optionMap.Add("Release at Printer", "ns0000:PrivateSecureNoPIN");
            optionMap.Add("SecurePrinting", "ns0000:PrivateSecureEncryptJob");
            // The plain Off key already holds psk:None, so ns0000:Off can only be reached through
            // JobOff or NoBorders.
            optionMap.Add("JobOff", "ns0000:Off");
            optionMap.Add("On", "ns0000:On");
            optionMap.Add("CollateOn", "psk:Collated");
            optionMap.Add("CollateOff", "psk:Uncollated");
            optionMap.Add("RotateOff", "ns0000:NoRotation");
            optionMap.Add("RotateOn", "ns0000:Rotate180");
            optionMap.Add("Printactualsize", "psk:None");
            optionMap.Add("Printdocumenton", "ns0000:FitApplicationImageableSizeToPageImageableSize");
            optionMap.Add("Scalemanually", "psk:CustomSquare");
            optionMap.Add("PrintAllBlackOff", "psk:None");
            optionMap.Add("PrintAllBlackOn", "ns0000:BlackText");
            optionMap.Add("HPEasycolorOff", "ns0000:HPEasyColorOff");
            optionMap.Add("Conservative", "ns0000:HPEasyColorConservative");
            optionMap.Add("HPEasycolorAutomatic", "ns0000:HPEasyColorOn");
            // RasterAutomatic gives ns0000:Automatic, BestQuality gives its own name, and
            // MaximumCompression gives the shorter ns0000:MaxCompression.
            optionMap.Add("RasterAutomatic", "ns0000:Automatic");
            optionMap.Add("BestQuality", "ns0000:BestQuality");
            optionMap.Add("MaximumCompression", "ns0000:MaxCompression");
            // NeutralAuto and Auto both give ns0000:Auto; NeutralBlackOnly gives ns0000:Black and
            // CMYKGray gives ns0000:Composite.
            optionMap.Add("NeutralAuto", "ns0000:Auto");
            optionMap.Add("NeutralBlackOnly", "ns0000:Black");
            optionMap.Add("CMYKGray", "ns0000:Composite");
            optionMap.Add("Auto", "ns0000:Auto");
            optionMap.Add("Smooth", "ns0000:Smooth");
            optionMap.Add("Detail", "ns0000:Detail");
            // FronttoBack gives psk:Standard. That is the same local name as the Standard key's
            // ns0000:Standard, but under a different prefix, so the two are different qualified
            // names.
            optionMap.Add("FronttoBack", "psk:Standard");
            optionMap.Add("BacktoFront", "psk:Reverse");
            optionMap.Add("PrinterDefault", "ns0000:GeneralPrinterDefault");
            // Parentheses are part of these keys: 'Office(sRGB)' gives ns0000:RGBColorRGB, while
            // 'Photo(sRGB)' gives ns0000:RGBColorSRGB.
            optionMap.Add("Office(sRGB)", "ns0000:RGBColorRGB");
            optionMap.Add("Photo(sRGB)", "ns0000:RGBColorSRGB");
            optionMap.Add("DeviceRGB", "ns0000:RGBColorNone");
            optionMap.Add("Photo(ADOBERGB1998)", "ns0000:RGBColorAdobeRGB");
            optionMap.Add("Vivid(sRGB)", "ns0000:RGBColorVivid");
            optionMap.Add("CustomRGB", "ns0000:RGBColorCustomProfile");
            // Edge keys give ns0000:General... names; EdgeMaximum shortens to ns0000:GeneralMax.
            optionMap.Add("EdgeOff", "ns0000:GeneralOff");
            optionMap.Add("EdgeAuto", "ns0000:GeneralAuto");
            optionMap.Add("EdgeLight", "ns0000:GeneralLight");
            optionMap.Add("EdgeNormal", "ns0000:GeneralNormal");
            optionMap.Add("EdgeMaximum", "ns0000:GeneralMax");
            // EdgetoEdgePrintingOff gives ns0000:Standard, the same value as the Standard key
            // below, and EdgetoEdgePrintingOn gives ns0000:Alternate.
            optionMap.Add("EdgetoEdgePrintingOff", "ns0000:Standard");
            optionMap.Add("EdgetoEdgePrintingOn", "ns0000:Alternate");
            optionMap.Add("WMF_True", "ns0000:FirstPageOnly");
            optionMap.Add("WMF_False", "ns0000:AllPages");
            // Page-order choices map to psk: names with the word order swapped: RightThenDown
            // gives psk:RightBottom, and DownThenRight gives psk:BottomRight.
            optionMap.Add("RightThenDown", "psk:RightBottom");
            optionMap.Add("DownThenRight", "psk:BottomRight");
            optionMap.Add("LeftThenDown", "psk:LeftBottom");
            optionMap.Add("DownThenLeft", "psk:BottomLeft");
            // PrintBorders and NoBorders give the generic ns0000:On and ns0000:Off, the same
            // values as On and JobOff.
            optionMap.Add("PrintBorders", "ns0000:On");
            optionMap.Add("NoBorders", "ns0000:Off");
            // Draft, General Draft and Quick Draft are three distinct keys with three distinct
            // values.
            optionMap.Add("Draft", "ns0000:HPS_Draft");
            optionMap.Add("Enhanced", "ns0000:Enhanced");
            optionMap.Add("Quick Draft", "ns0000:QuickDraft");
            optionMap.Add("IXVEVO Standard", "ns0000:HPStandard");
            optionMap.Add("Standard", "ns0000:Standard");
            optionMap.Add("Premium", "ns0000:Premium");
            optionMap.Add("Detailed", "ns0000:Detailed");
            optionMap.Add("IXVEVO High Speed", "ns0000:HPHighSpeed");
            optionMap.Add("IXVEVO ColorSave", "ns0000:HPColorSave");
            optionMap.Add("IXVEVO TonerSave", "ns0000:HPTonerSave");
            optionMap.Add("PIN Release", "ns0000:PrivateSecurePINtoPrint");
            optionMap.Add("Password Release", "ns0000:PrivateSecureEncryptJob");
            // Cover choices: Blank or Preprinted gives ns0000:BlankCover, while First Page of Job
            // and Last Page both give ns0000:PrintBoth.
            optionMap.Add("Blank or Preprinted", "ns0000:BlankCover");
            optionMap.Add("First Page of Job", "ns0000:PrintBoth");
            optionMap.Add("Last Page", "ns0000:PrintBoth");
            // Unlike the surrounding entries, these keys are qualified ns0000: names; the front
            // and back keys both give ns0000:NoCover.
            optionMap.Add("ns0000:DocumentCoverFront", "ns0000:NoCover");
            optionMap.Add("ns0000:DocumentCoverBack", "ns0000:NoCover");
            // Each 1284_CID_ key gives ns0000: plus the key unchanged, except
            // 1284_CID_Product_Unknown, which gives ns0000:Product_Unknown.
            optionMap.Add("1284_CID_Product_Unknown", "ns0000:Product_Unknown");
            optionMap.Add("1284_CID_HPLJPCLMSMV1", "ns0000:1284_CID_HPLJPCLMSMV1");
            optionMap.Add("1284_CID_HPLJPDLV1", "ns0000:1284_CID_HPLJPDLV1");
            optionMap.Add("1284_CID_HPIJVIPAV9", "ns0000:1284_CID_HPIJVIPAV9");
            optionMap.Add("1284_CID_HPIJVIPAV7", "ns0000:1284_CID_HPIJVIPAV7");
            optionMap.Add("1284_CID_HPIJVIPAV4", "ns0000:1284_CID_HPIJVIPAV4");
            optionMap.Add("1284_CID_HPDESKJET_P976D", "ns0000:1284_CID_HPDESKJET_P976D");
            optionMap.Add("1284_CID_HPIJCCBV1", "ns0000:1284_CID_HPIJCCBV1");
            optionMap.Add("1284_CID_HPIJCCAV1", "ns0000:1284_CID_HPIJCCAV1");
            optionMap.Add("1284_CID_HPIJOPAV1", "ns0000:1284_CID_HPIJOPAV1");
            optionMap.Add("1284_CID_HPIJOPBV1", "ns0000:1284_CID_HPIJOPBV1");
            optionMap.Add("1284_CID_HPLJPCLMSCV2", "ns0000:1284_CID_HPLJPCLMSCV2");
            optionMap.Add("1284_CID_HPLJPCLMSMV2", "ns0000:1284_CID_HPLJPCLMSMV2");
            optionMap.Add("1284_CID_HPLJPDLCV3", "ns0000:1284_CID_HPLJPDLCV3");
            optionMap.Add("1284_CID_HPLJPDLMV3", "ns0000:1284_CID_HPLJPDLMV3");
            optionMap.Add("1284_CID_HPLJPDLCV5", "ns0000:1284_CID_HPLJPDLCV5");
            optionMap.Add("1284_CID_HPLJPDLMV5", "ns0000:1284_CID_HPLJPDLMV5");
            optionMap.Add("1284_CID_HPLJPDLCV9", "ns0000:1284_CID_HPLJPDLCV9");
            optionMap.Add("1284_CID_HPLJPDLMV9", "ns0000:1284_CID_HPLJPDLMV9");
            optionMap.Add("1284_CID_HPIJPDLCV1", "ns0000:1284_CID_HPIJPDLCV1");
            optionMap.Add("1284_CID_HPIJPDLMV1", "ns0000:1284_CID_HPIJPDLMV1");
            optionMap.Add("1284_CID_HPIJPDLCV3", "ns0000:1284_CID_HPIJPDLCV3");
            optionMap.Add("1284_CID_HPIJPDLMV3", "ns0000:1284_CID_HPIJPDLMV3");
            optionMap.Add("1284_CID_HPIJPDLCV5", "ns0000:1284_CID_HPIJPDLCV5");
            optionMap.Add("1284_CID_HPIJPDLMV5", "ns0000:1284_CID_HPIJPDLMV5");
            optionMap.Add("1284_CID_HPIJPDLCV9", "ns0000:1284_CID_HPIJPDLCV9");
            optionMap.Add("1284_CID_HPIJPDLMV9", "ns0000:1284_CID_HPIJPDLMV9");
            optionMap.Add("1284_CID_HPLJPDLCME", "ns0000:1284_CID_HPLJPDLCME");
            optionMap.Add("1284_CID_HPLJPDLMME", "ns0000:1284_CID_HPLJPDLMME");
            optionMap.Add("1284_CID_HPIJPDLCME", "ns0000:1284_CID_HPIJPDLCME");
            optionMap.Add("1284_CID_HPIJPDLMME", "ns0000:1284_CID_HPIJPDLMME");
            // Each Product_ key gives ns0000: plus the key unchanged.
            optionMap.Add("Product_Manhattan1", "ns0000:Product_Manhattan1");
            optionMap.Add("Product_Manhattan2", "ns0000:Product_Manhattan2");
            optionMap.Add("Product_Manhattan3", "ns0000:Product_Manhattan3");
            // Front-cover sub-settings: each short Cover... key gives the Document... name used as
            // a key in featureMap. There, the height and width names lead to xsd:integer and the
            // rest to xsd:string.
            optionMap.Add("ns0000:CoverFrontPageMediaSizeName", "ns0000:DocumentCoverFrontPageMediaSizeName");
            optionMap.Add("ns0000:CoverFrontPageMediaSizeHeight", "ns0000:DocumentCoverFrontPageMediaSizeHeight");
            optionMap.Add("ns0000:CoverFrontPageMediaSizeWidth", "ns0000:DocumentCoverFrontPageMediaSizeWidth");
            optionMap.Add("ns0000:CoverFrontPageMediaType", "ns0000:DocumentCoverFrontPageMediaType");
            optionMap.Add("ns0000:CoverFrontPageMediaInputBin", "ns0000:DocumentCoverFrontPageMediaInputBin");


            // The back-cover entries mirror the front-cover ones, with Back in place of Front on
            // both sides.
            optionMap.Add("ns0000:CoverBackPageMediaSizeName", "ns0000:DocumentCoverBackPageMediaSizeName");
            optionMap.Add("ns0000:CoverBackPageMediaSizeHeight", "ns0000:DocumentCoverBackPageMediaSizeHeight");
            optionMap.Add("ns0000:CoverBackPageMediaSizeWidth", "ns0000:DocumentCoverBackPageMediaSizeWidth");
            optionMap.Add("ns0000:CoverBackPageMediaType", "ns0000:DocumentCoverBackPageMediaType");
            optionMap.Add("ns0000:CoverBackPageMediaInputBin", "ns0000:DocumentCoverBackPageMediaInputBin");
            // Media-exception keys give their XML Schema type directly in this map; there is no
            // Document... step and no featureMap entry for them. The BlankSheetException names in
            // featureMap are a separate set.
            optionMap.Add("ns0000:MediaExceptionPageMediaSizeName", "xsd:string");
            optionMap.Add("ns0000:MediaExceptionPageMediaSizeHeight", "xsd:integer");
            optionMap.Add("ns0000:MediaExceptionPageMediaSizeWidth", "xsd:integer");
            optionMap.Add("ns0000:MediaExceptionPageMediaType", "xsd:string");
            optionMap.Add("ns0000:MediaExceptionPageMediaInputBin", "xsd:string");
            // UsageMode is typed xsd:integer, while ApplyPageRange below stays xsd:string, as
            // BlankSheetExceptionUsageApplyPageRange does in featureMap.
            optionMap.Add("ns0000:MediaExceptionUsageMode", "xsd:integer");
            optionMap.Add("ns0000:MediaExceptionUsageApplyPageRange", "xsd:string");
            // Last entry: a key with spaces that gives the plural ns0000:RemoveSpecificCommands.
            // It is separate from featureMap's Job Commands Removal key, which gives
            // ns0000:JobCommandsRemoval.
            optionMap.Add("Remove Specific Command", "ns0000:RemoveSpecificCommands");


        }
    }
}
