/*
 * Holds static lookup tables that translate printer feature settings from one naming scheme to
 * another. UPDFeatureMap takes a source feature name to a FeatureAndOption, which carries the
 * target feature name and a dictionary from source option values to target option values.
 * loadFeatureMap fills the per-feature option dictionaries first and then registers each feature
 * against one of them, so several features can share one option dictionary by reference. Every
 * insert uses Dictionary.Add, so loading twice throws on the first repeated key unless ClearMap
 * runs between loads. ClearMap empties the same dictionary instances rather than replacing them.
 */
using System.Collections.Generic;

namespace IXVEVO.Driver.Tools.PrintQueueAttributes
{
    /// <summary>
    /// All state is static and shared by every caller in the process; nothing is filled until
    /// loadFeatureMap runs, so a lookup made before that finds no keys.
    /// </summary>
    public static class UPDTOChallisMapper
    {
        /// <summary>
        /// Keyed by the source feature name; a caller reads FeatureName for the target feature,
        /// then looks its source option value up in OptionMap. For example, the key DuplexEdge
        /// yields FeatureName Duplex, and its OptionMap turns LongEdge into Two Sided Long Edge.
        /// </summary>
        public static Dictionary<string, FeatureAndOption> UPDFeatureMap = new Dictionary<string, FeatureAndOption>();
        /// <summary>
        /// Holds the two-sided choices for the DuplexEdge feature, while the one-sided value sits
        /// in DuplexFalseOptionMap behind the separate Duplex feature; both features still resolve
        /// to the same target name, Duplex.
        /// </summary>
        public static Dictionary<string, string> DuplexOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> DuplexFalseOptionMap = new Dictionary<string, string>();
        /// <summary>
        /// Backs both Stapling and StaplingUnit_PC, so staple positions and unit configuration keys
        /// live in one map.
        /// </summary>
        public static Dictionary<string, string> StaplingOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> PaperSizeOptionMap = new Dictionary<string, string>();
        /// <summary>
        /// Backs both Punching and HPPunchUnitType, so punch positions and punch unit types live in
        /// one map.
        /// </summary>
        public static Dictionary<string, string> PunchingOptionMap = new Dictionary<string, string>();
        /// <summary>
        /// Backs both OutputBin and PCOptionalOutputBin.
        /// </summary>
        public static Dictionary<string, string> OutputBinOptionMap = new Dictionary<string, string>();
        /// <summary>
        /// Backs PCFolding, PCCFoldUnit and PCVFoldUnit alike.
        /// </summary>
        public static Dictionary<string, string> FoldOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> InputBinOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> NUpOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> PQOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> CollateOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> BookletOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> MediaTypeOptionMap = new Dictionary<string, string>();
        /// <summary>
        /// Backs both PrintColorAsGray and DynamicRender, so each of them accepts every key in it.
        /// </summary>
        public static Dictionary<string, string> ColorModeOptionMap = new Dictionary<string, string>();
        public static Dictionary<string, string> EconoModeOptionMap = new Dictionary<string, string>();
        /// <summary>
        /// Backs five features: JobRetention, JobAuthentication, JobRetentionModeChoice,
        /// SecurePrinting and PIN.
        /// </summary>
        public static Dictionary<string, string> JobStorageAndSecurePrintingOptionMap = new Dictionary<string, string>();

        /// <summary>
        /// Registers each source feature with its target name and option map, building the entries
        /// that callers read through UPDFeatureMap.
        /// </summary>
        public static void loadFeatureMap()
        {

            // Running this first means a repeated load throws inside loadOptionMap, at its first
            // Add, before UPDFeatureMap is touched. Because FeatureAndOption keeps references,
            // filling the maps later would give the same final contents.
            loadOptionMap();

            FeatureAndOption duplexEdge = new FeatureAndOption("Duplex", DuplexOptionMap);
            UPDFeatureMap.Add("DuplexEdge", duplexEdge);

            // The source value FALSE resolves to One Sided. Any other value, such as TRUE, has no
            // key in DuplexFalseOptionMap, so an indexer read of it throws KeyNotFoundException.
            FeatureAndOption duplex = new FeatureAndOption("Duplex", DuplexFalseOptionMap);
            UPDFeatureMap.Add("Duplex", duplex);

            FeatureAndOption stapling = new FeatureAndOption("Stapling", StaplingOptionMap);
            UPDFeatureMap.Add("Stapling", stapling);

            // The key carries a _PC suffix and the target name does not. With the shared stapling
            // map, a unit value such as 2StapleUnit_PC resolves to TwoStapleCONFIG here, and a
            // position value such as 1StapleLeft_PC resolves as well, since the map does not keep
            // the two kinds apart.
            FeatureAndOption staplingUnit = new FeatureAndOption("StaplingUnit", StaplingOptionMap);
            UPDFeatureMap.Add("StaplingUnit_PC", staplingUnit);

            FeatureAndOption pageSize = new FeatureAndOption("PaperSize", PaperSizeOptionMap);
            UPDFeatureMap.Add("PaperSize", pageSize);

            FeatureAndOption punching = new FeatureAndOption("Punching", PunchingOptionMap);
            UPDFeatureMap.Add("Punching", punching);

            // The source key and the target name differ, HPPunchUnitType against PunchUnit.
            // Through the shared punching map, 23PunchUnit_PC resolves to 23PunchUnit.
            FeatureAndOption punchUnit = new FeatureAndOption("PunchUnit", PunchingOptionMap);
            UPDFeatureMap.Add("HPPunchUnitType", punchUnit);

            FeatureAndOption outputBin = new FeatureAndOption("OutputBin", OutputBinOptionMap);
            UPDFeatureMap.Add("OutputBin", outputBin);

            // The optional bin reads the same option map as the main OutputBin feature, so both
            // translate a given bin value the same way.
            FeatureAndOption optionalOutputBin = new FeatureAndOption("OptionalOutputBin", OutputBinOptionMap);
            UPDFeatureMap.Add("PCOptionalOutputBin", optionalOutputBin);


            FeatureAndOption fold = new FeatureAndOption("Fold", FoldOptionMap);
            UPDFeatureMap.Add("PCFolding", fold);

            // The C-fold and V-fold unit features share FoldOptionMap with PCFolding, so
            // Installed, NotInstalled and every fold style resolve under each of the three.
            FeatureAndOption cFoldUnit = new FeatureAndOption("CFoldUnit", FoldOptionMap);
            UPDFeatureMap.Add("PCCFoldUnit", cFoldUnit);

            FeatureAndOption vFoldUnit = new FeatureAndOption("VFoldUnit", FoldOptionMap);
            UPDFeatureMap.Add("PCVFoldUnit", vFoldUnit);

            FeatureAndOption inputBin = new FeatureAndOption("InputBin", InputBinOptionMap);
            UPDFeatureMap.Add("InputBin", inputBin);


            // NUpChoice targets NUp. Each key maps to itself, OneUp to OneUp and so on, so the map
            // only limits which values are accepted.
            FeatureAndOption nUp = new FeatureAndOption("NUp", NUpOptionMap);
            UPDFeatureMap.Add("NUpChoice", nUp);


            // PrintQualityGroup targets PrintQuality, the same target name that EconoMode uses
            // further down.
            FeatureAndOption printQuality = new FeatureAndOption("PrintQuality", PQOptionMap);
            UPDFeatureMap.Add("PrintQualityGroup", printQuality);

            FeatureAndOption collate = new FeatureAndOption("Collate", CollateOptionMap);
            UPDFeatureMap.Add("Collate", collate);

            FeatureAndOption booklet = new FeatureAndOption("BookletPrinting", BookletOptionMap);
            UPDFeatureMap.Add("BookletPrintingChoice", booklet);

            FeatureAndOption mediaType = new FeatureAndOption("MediaType", MediaTypeOptionMap);
            UPDFeatureMap.Add("MediaType", mediaType);

            FeatureAndOption colorMode = new FeatureAndOption("ColorMode", ColorModeOptionMap);
            // PrintColorAsGray targets ColorMode; for example, TRUE gives High Quality CMYK
            // Grayscale and FALSE gives Color.
            UPDFeatureMap.Add("PrintColorAsGray", colorMode);

            // DynamicRender targets ColorModeDeviceSettings through the same map; for example,
            // AUTODEVICE gives Grayscale and MONODEVICE gives MonoPrinter.
            FeatureAndOption colorModeDeviceSettings = new FeatureAndOption("ColorModeDeviceSettings", ColorModeOptionMap);
            UPDFeatureMap.Add("DynamicRender", colorModeDeviceSettings);

            // EconoMode also targets PrintQuality. True gives PQEconomode and False gives
            // PQDefault, which is also what PQGroup_24 produces, so two different source settings
            // can write the same target value.
            FeatureAndOption econoMode = new FeatureAndOption("PrintQuality", EconoModeOptionMap);
            UPDFeatureMap.Add("EconoMode", econoMode);


            // JobRetention targets JobStorage; for example, Enabled gives Installed and
            // NotConfigured gives AutoConfig.
            FeatureAndOption jobRetention = new FeatureAndOption("JobStorage", JobStorageAndSecurePrintingOptionMap);
            UPDFeatureMap.Add("JobRetention", jobRetention);


            // JobAuthentication and JobRetentionModeChoice both target JobRetentionModeChoice, so
            // target names can repeat. Only the UPDFeatureMap keys have to be unique.
            FeatureAndOption jobAuthentication = new FeatureAndOption("JobRetentionModeChoice", JobStorageAndSecurePrintingOptionMap);
            UPDFeatureMap.Add("JobAuthentication", jobAuthentication);

            FeatureAndOption jobRetentionModeChoice = new FeatureAndOption("JobRetentionModeChoice", JobStorageAndSecurePrintingOptionMap);
            UPDFeatureMap.Add("JobRetentionModeChoice", jobRetentionModeChoice);



            FeatureAndOption securePrinting = new FeatureAndOption("SecurePrinting", JobStorageAndSecurePrintingOptionMap);
            UPDFeatureMap.Add("SecurePrinting", securePrinting);

            // The PIN key targets a longer composite name; through the shared map, PINtoPrint
            // resolves to PINtoPrint.
            FeatureAndOption pinToPrint = new FeatureAndOption("JobRetentionModeChoice_PINtoPrintType_PIN", JobStorageAndSecurePrintingOptionMap);
            UPDFeatureMap.Add("PIN", pinToPrint);




        }

        /// <summary>
        /// Fills the option dictionaries that loadFeatureMap attaches to features, with source
        /// option values as keys and target option values as values. Each insert is an Add, so keys
        /// must be unique within each map under case-sensitive comparison, while values may repeat.
        /// </summary>
        private static void loadOptionMap()
        {
            DuplexOptionMap.Add("ShortEdge", "Two Sided Short Edge");
            DuplexOptionMap.Add("LongEdge", "Two Sided Long Edge");

            DuplexFalseOptionMap.Add("FALSE", "One Sided");

            // The keys here are True and False in mixed case, unlike the upper-case TRUE and FALSE
            // in the collate, duplex and color maps. The default string comparer is
            // case-sensitive, so TRUE finds nothing in this map.
            EconoModeOptionMap.Add("True", "PQEconomode");
            EconoModeOptionMap.Add("False", "PQDefault");

            StaplingOptionMap.Add("None", "None");
            StaplingOptionMap.Add("1Staple_PC", "Staple1");
            StaplingOptionMap.Add("1StapleLeft_PC", "StapleTopLeft");
            StaplingOptionMap.Add("1StapleRight_PC", "StapleTopRight");
            StaplingOptionMap.Add("2StaplesLeft_PC", "StapleDualLeft");
            StaplingOptionMap.Add("2StaplesRight_PC", "StapleDualRight");
            StaplingOptionMap.Add("2StaplesTop_PC", "StapleDualTop");
            StaplingOptionMap.Add("2StaplesBottom_PC", "StapleDualBottom");
            StaplingOptionMap.Add("2StaplesLeftOrTop_PC", "StapleDualTopOrLeft");
            StaplingOptionMap.Add("3StaplesLeft_PC", "StapleTripleLeft");
            StaplingOptionMap.Add("3StaplesRight_PC", "StapleTripleRight");
            StaplingOptionMap.Add("3StaplesTop_PC", "StapleTripleTop");
            StaplingOptionMap.Add("3StaplesBottom_PC", "StapleTripleBottom");
            StaplingOptionMap.Add("3StaplesLeftOrTop_PC", "StapleTripleTopOrLeft");
            StaplingOptionMap.Add("FoldAndStitch_PC", "SaddleStitch");
            // NOTINSTALLED is upper case here but NotInstalled in the punching and fold maps. Each
            // map needs the exact casing its own source feature sends.
            StaplingOptionMap.Add("NOTINSTALLED", "NotInstalled");
            StaplingOptionMap.Add("1StapleUnit_PC", "OneStapleCONFIG");
            StaplingOptionMap.Add("2StapleUnit_PC", "TwoStapleCONFIG");
            StaplingOptionMap.Add("3StapleUnit_PC", "ThreeStapleCONFIG");

            // Punch positions for the Punching feature come first, and unit types for
            // HPPunchUnitType come at the end. For example, TwoHolesLeft_PC gives LeftEdge and
            // FourHolesLeftSwd_PC gives Punch4LeftSWD.
            PunchingOptionMap.Add("None", "None");
            PunchingOptionMap.Add("TwoHolesLeft_PC", "LeftEdge");
            PunchingOptionMap.Add("TwoHolesRight_PC", "RightEdge");
            PunchingOptionMap.Add("TwoHolesTop_PC", "TopEdge");
            PunchingOptionMap.Add("TwoHolesBottom_PC", "Punch2BottomUS");
            PunchingOptionMap.Add("TwoHolesLeftOrTop_PC", "Punch2LeftOrTopUS");
            PunchingOptionMap.Add("ThreeHolesLeft_PC", "Punch3LeftUS");
            PunchingOptionMap.Add("ThreeHolesRight_PC", "Punch3RightUS");
            PunchingOptionMap.Add("ThreeHolesTop_PC", "Punch3TopUS");
            PunchingOptionMap.Add("ThreeHolesBottom_PC", "Punch3BottomUS");
            PunchingOptionMap.Add("ThreeHolesLeftOrTop_PC", "Punch3LeftOrTopUS");
            PunchingOptionMap.Add("FourHolesLeft_PC", "Punch4LeftDIN");
            PunchingOptionMap.Add("FourHolesRight_PC", "Punch4RightDIN");
            PunchingOptionMap.Add("FourHolesTop_PC", "Punch4TopDIN");
            PunchingOptionMap.Add("FourHolesBottom_PC", "Punch4BottomDIN");
            PunchingOptionMap.Add("FourHolesLeftOrTop_PC", "Punch4LeftOrTopDIN");
            PunchingOptionMap.Add("FourHolesLeftSwd_PC", "Punch4LeftSWD");
            PunchingOptionMap.Add("FourHolesRightSwd_PC", "Punch4RightSWD");
            PunchingOptionMap.Add("FourHolesTopSwd_PC", "Punch4TopSWD");
            PunchingOptionMap.Add("FourHolesBottomSwd_PC", "Punch4BottomSWD");
            PunchingOptionMap.Add("FourHolesLeftOrTopSwd_PC", "Punch4LeftOrTopSWD");
            PunchingOptionMap.Add("NotInstalled", "NotInstalled");
            PunchingOptionMap.Add("23PunchUnit_PC", "23PunchUnit");
            PunchingOptionMap.Add("24PunchUnit_PC", "24PunchUnit");
            PunchingOptionMap.Add("4SwedishPunchUnit_PC", "4SwedishPunchUnit");

            // OFF gives Off here, while the job storage map keeps OFF as OFF. Each map is read
            // only through its own feature, so equal keys in different maps do not clash.
            BookletOptionMap.Add("OFF", "Off");
            BookletOptionMap.Add("LeftEdge", "Booklet");
            BookletOptionMap.Add("RightEdge", "JapaneseBooklet");

            // Upper-case TRUE and FALSE are the only accepted keys; a source value of True or
            // false has no entry.
            CollateOptionMap.Add("FALSE", "OFF");
            CollateOptionMap.Add("TRUE", "ON");

            NUpOptionMap.Add("OneUp", "OneUp");
            NUpOptionMap.Add("TwoUp", "TwoUp");
            NUpOptionMap.Add("FourUp", "FourUp");
            NUpOptionMap.Add("SixUp", "SixUp");
            NUpOptionMap.Add("NineUp", "NineUp");
            NUpOptionMap.Add("SixteenUp", "SixteenUp");

            // Auto gives AutomaticallySelect here but PrinterAutoSelect in InputBinOptionMap, so
            // the same source value translates differently in each map. The bin numbers in keys
            // and values do not line up: for example, OutputBin56 resolves to PC_OutputBin3.
            OutputBinOptionMap.Add("Auto", "AutomaticallySelect");
            OutputBinOptionMap.Add("UpperStdTop", "PC_StandardBin");
            OutputBinOptionMap.Add("OutputBin31", "PC_OutputBin1");
            OutputBinOptionMap.Add("OutputBin32", "PC_OutputBin2");
            OutputBinOptionMap.Add("OutputBin56", "PC_OutputBin3");
            OutputBinOptionMap.Add("OutputBin57", "PC_OutputBin4");
            OutputBinOptionMap.Add("OutputBin58", "PC_OutputBin5");
            OutputBinOptionMap.Add("OutputBin6", "PC_OutputBin6");
            OutputBinOptionMap.Add("OutputBin7", "PC_OutputBin7");
            OutputBinOptionMap.Add("OutputBin8", "PC_OutputBin8");
            OutputBinOptionMap.Add("StackerBin", "PC_STACKER");
            OutputBinOptionMap.Add("AlternateBin", "Alternate Bin (Engine Alternate Bin)");
            OutputBinOptionMap.Add("JobSeparatorBin", "PC_SEPERATOR");
            OutputBinOptionMap.Add("CollatorBin", "PC_COLLATOR");
            // None resolves to PC_OutputBin2, the same value as OutputBin32. Values in this map
            // are therefore not unique, and it cannot be read back from target to source without
            // ambiguity.
            OutputBinOptionMap.Add("None", "PC_OutputBin2");
            OutputBinOptionMap.Add("HPMailbox2Bin", "HP2BinMailBox");
            OutputBinOptionMap.Add("HPMailbox3Bin", "HP3BinMailBox");
            OutputBinOptionMap.Add("HPMailbox5Bin", "HP5BinMailBox");
            OutputBinOptionMap.Add("HPMailbox8Bin", "HP8BinMailBox");
            OutputBinOptionMap.Add("HPStackerBin", "HPStackerBin");
            OutputBinOptionMap.Add("HPCollatorBin", "HPCollatorBin");
            OutputBinOptionMap.Add("HPJobSeparatorBin", "HPJobSeparator");
            OutputBinOptionMap.Add("HPOptionalAlternateBin", "OptionalAlternateBin");
            OutputBinOptionMap.Add("HPStandardAlternateBin", "StandardAlternateBin");
            OutputBinOptionMap.Add("HPStandardOutputBin1", "StandardBin");

            // AutoSelect and Auto are separate keys with separate values: AutoSelect gives
            // AutomaticallySelect and Auto gives PrinterAutoSelect.
            InputBinOptionMap.Add("AutoSelect","AutomaticallySelect");
            InputBinOptionMap.Add("Auto", "PrinterAutoSelect");
            InputBinOptionMap.Add("ManualFeed", "Manual");
            InputBinOptionMap.Add("Tray1", "Tray1");
            InputBinOptionMap.Add("Tray2", "Tray2");
            InputBinOptionMap.Add("Tray3", "Tray3");
            InputBinOptionMap.Add("Tray4", "Tray4");
            InputBinOptionMap.Add("Tray5", "Tray5");
            InputBinOptionMap.Add("Tray6", "Tray6");
            InputBinOptionMap.Add("Tray7", "Tray7");
            InputBinOptionMap.Add("Tray8", "Tray8");
            InputBinOptionMap.Add("Tray9", "Tray9");
            InputBinOptionMap.Add("Tray10", "Tray10");
            InputBinOptionMap.Add("EnvFeed", "EnvFeed");


            // Fold styles and the Installed and NotInstalled unit states sit in one map because
            // three fold features share it; None resolves to FoldOff.
            FoldOptionMap.Add("None", "FoldOff");
            FoldOptionMap.Add("PCInwardCFoldLeftUp", "InwardCFoldLeftOrUp");
            FoldOptionMap.Add("PCInwardCFoldRightDown", "InwardCFoldRightOrDown");
            FoldOptionMap.Add("PCOutwardCFoldLeftUp", "OutwardCFoldLeftOrUp");
            FoldOptionMap.Add("PCOutwardCFoldRightDown", "OutwardCFoldRightOrDown");
            FoldOptionMap.Add("PCInwardVFold", "InwardVFold");
            FoldOptionMap.Add("PCOutwardVFold", "OutwardVFold");
            FoldOptionMap.Add("Installed", "Installed");
            FoldOptionMap.Add("NotInstalled", "NotInstalled");

            // The TRUE and FALSE keys and the device keys sit together, so both color features can
            // resolve all five values.
            ColorModeOptionMap.Add("TRUE", "High Quality CMYK Grayscale");
            ColorModeOptionMap.Add("FALSE", "Color");
            ColorModeOptionMap.Add("AUTODEVICE", "Grayscale");
            ColorModeOptionMap.Add("COLORDEVICE", "ColorPrinter");
            ColorModeOptionMap.Add("MONODEVICE", "MonoPrinter");

            // Keys are used exactly as written, including the numbered PQGroup_ forms, and a
            // source value must match one of them character for character.
            PQOptionMap.Add("PQGroup_24", "PQDefault");
            PQOptionMap.Add("PQGroup_NORMAL_PC", "PQNormalLaser");
            PQOptionMap.Add("PQGroup_23", "PQBestLaser");
            PQOptionMap.Add("PQGroup_MAX_PC", "PQMaxLaser");
            PQOptionMap.Add("PQGroup_DRAFT_PC", "PQDraftLaser");
            PQOptionMap.Add("PQGroup_6", "PQDraftPageWide");
            PQOptionMap.Add("PQGroup_7", "PQNormalPageWide");
            PQOptionMap.Add("PQGroup_26", "PQBestPageWide");
            PQOptionMap.Add("PQGroup_27", "PQMaxPageWide");
            // Disabled and Disable are separate keys: Disabled gives NotInstalled, while Disable
            // gives Disabled. Install states, mode choices and PIN settings share this map.
            JobStorageAndSecurePrintingOptionMap.Add("Disabled", "NotInstalled");
            JobStorageAndSecurePrintingOptionMap.Add("Enabled", "Installed");
            JobStorageAndSecurePrintingOptionMap.Add("NotConfigured", "AutoConfig");
            JobStorageAndSecurePrintingOptionMap.Add("OFF", "OFF");
            JobStorageAndSecurePrintingOptionMap.Add("PINtoPrint", "PINtoPrint");
            JobStorageAndSecurePrintingOptionMap.Add("Automatic", "Enabled");
            JobStorageAndSecurePrintingOptionMap.Add("Disable", "Disabled");

            // Several keys resolve to the same media value. For example, HP_PRES_SOFT_GLOSS_120G
            // and HP_PRESENTATION_SOFT_GLOSS both give HPPresentationSoftGloss120gsm; Add enforces
            // only key uniqueness.
            MediaTypeOptionMap.Add("AUTO", "AutoSelect");
            MediaTypeOptionMap.Add("PLAIN", "Plain");
            MediaTypeOptionMap.Add("HP_ECOSMART_LITE", "HPEcoSMARTLite");
            MediaTypeOptionMap.Add("HP_LASERJ_90G", "HPLaserJet90gsm");
            MediaTypeOptionMap.Add("LIGHT", "light");
            MediaTypeOptionMap.Add("INTERMEDIATE", "intermediate");
            MediaTypeOptionMap.Add("BOND", "Bond");
            MediaTypeOptionMap.Add("RECYCLED", "recycled");
            MediaTypeOptionMap.Add("HP_COLOR_LASER_MATTE_105G", "HPColorLaser105gsm");
            MediaTypeOptionMap.Add("PREM_CHOICE_MATTE_120G", "HPPremium_120gsm");
            MediaTypeOptionMap.Add("HP_PREM_PRES_MATTE_120", "HPPremiumPresentationMatte");
            MediaTypeOptionMap.Add("HP_PRES_SOFT_GLOSS_120G", "HPPresentationSoftGloss120gsm");
            MediaTypeOptionMap.Add("HP_PRESENTATION_SOFT_GLOSS", "HPPresentationSoftGloss120gsm");
            MediaTypeOptionMap.Add("HP_PROFESSIONAL_SOFT_GLOSS", "HPProfessionalGlossy130gsm");
            MediaTypeOptionMap.Add("HP_PRESENTATION_GLOSSY_130G", "HPProfessionalGlossy130gsm");
            MediaTypeOptionMap.Add("MIDWEIGHT_96_110G", "midweight");
            MediaTypeOptionMap.Add("HEAVY", "heavy");
            MediaTypeOptionMap.Add("GLOSS", "midweightGlossy");
            MediaTypeOptionMap.Add("HEAVY_GLOSSY", "heavyGlossy");
            MediaTypeOptionMap.Add("MATTE_TYPE", "matte");
            MediaTypeOptionMap.Add("HP_COLOR_LASER_BROCHURE_MATTE_160G", "HPSuperiorMatte160gsm");
            MediaTypeOptionMap.Add("HP_COLOR_LASER_BROUCHER_GLOSSY_160G", "HPSuperiorGlossy160gsm");
            MediaTypeOptionMap.Add("HP_TRIFOLD_CL_BROC_160G", "HPTrifoldBrochureGlossy");
            MediaTypeOptionMap.Add("EXTRA_HEAVY", "extraHeavy");
            MediaTypeOptionMap.Add("EXTRA_HEAVY_GLOSSY", "extraHeavyGloss");
            MediaTypeOptionMap.Add("MATTE_BROCHURE", "matteBrochure");
            MediaTypeOptionMap.Add("HP_BROCHURE_FLYER_MATTE", "HPBrochureAndFlyerPaperMatte");
            MediaTypeOptionMap.Add("HP_COVER_MATTE_200", "HPMatteCover200gsm");
            MediaTypeOptionMap.Add("HP_PHOTO_MATTE_200G", "HPMattePhoto200gsm");
            MediaTypeOptionMap.Add("HP_COLOR_LASER_PHOTO_GLOSSY", "HPGlossPhoto220gsm");
            MediaTypeOptionMap.Add("HP_CL_Photo_Glossy_220g_FP", "HPGlossPhoto220gsmFasterPrinting");
            MediaTypeOptionMap.Add("HP_CL_Photo_Glossy_220g_HG", "HPGlossPhoto220gsmHigherGloss");
            MediaTypeOptionMap.Add("CARDSTOCK176", "CardStock");
            MediaTypeOptionMap.Add("CARDGLOSSY", "cardstockGlossy");
            MediaTypeOptionMap.Add("MATTE_COVER", "matteCover");
            MediaTypeOptionMap.Add("HP_PREM_INKJ_TRANS", "HPPremiumInkjetTransparency");
            MediaTypeOptionMap.Add("COLOR_TRANSPARENCY", "transparencyColorLaser");
            MediaTypeOptionMap.Add("MONO_TRANSPARENCY", "transparencyMonoLaser");
            MediaTypeOptionMap.Add("LABELS", "Label");
            MediaTypeOptionMap.Add("LETTERHEAD", "stationeryletterhead");
            MediaTypeOptionMap.Add("ENVELOPE", "EnvelopePlain");
            MediaTypeOptionMap.Add("HEAVY_ENVELOPE", "HeavyEnvelope");
            MediaTypeOptionMap.Add("HP_TRIFOLD_BROCHURE_GLOSSY_180G", "stationerypreprinted");
            MediaTypeOptionMap.Add("PREPUNCHED", "stationeryprepunched");
            MediaTypeOptionMap.Add("COLOR", "color");
            MediaTypeOptionMap.Add("ROUGH", "rough");
            MediaTypeOptionMap.Add("HEAVY_ROUGH", "heavyRough");
            MediaTypeOptionMap.Add("VELLUM", "vellum");
            MediaTypeOptionMap.Add("HP_PREM_INKJET_PAPER", "HPPremiumInkjet");
            MediaTypeOptionMap.Add("THICK_PLAIN", "thickPlain");
            MediaTypeOptionMap.Add("RETAIL_SHELF_EDGE_LABELS", "ShelfEdgeLabels");
            MediaTypeOptionMap.Add("HP_GLOSSY_EDGELINE_180", "HPGlossyEdgeline180g");
            // This key and HP_CL_Photo_Glossy_220g_FP above are distinct keys under the default
            // comparer, and both resolve to HPGlossPhoto220gsmFasterPrinting.
            MediaTypeOptionMap.Add("HP_CL_PHOTO_GlOSSY_220G", "HPGlossPhoto220gsmFasterPrinting");
            MediaTypeOptionMap.Add("ADVANCED_PHOTO_PAPERS", "HPAdvancedPhoto");
            MediaTypeOptionMap.Add("OTHER_PHOTO_PAPER", "photoOther");
            MediaTypeOptionMap.Add("HP_EVERYDAY_PHOTO_PAPER_MATTE", "HPEverydayPhotoMatte");
            MediaTypeOptionMap.Add("CARDSTOCK", "cardstockGeneral");
            MediaTypeOptionMap.Add("OTHER_TRANSPARENCY_FILMS", "transparencyOther");
            MediaTypeOptionMap.Add("OPAQUEFILM", "filmOpaque");
            MediaTypeOptionMap.Add("HP_PREMIUM_PLUS_PHOTO", "HPPremiumPlusPhoto");
            MediaTypeOptionMap.Add("HP_BROCHURE_MATTE_180G", "HPBrochureMatte180gsm");
            MediaTypeOptionMap.Add("HP_BROCHURE_GLOSSY", "HPSuperiorGlossy160gsm");
            MediaTypeOptionMap.Add("LIGHT_ROUGH_TYPE", "lightRough");
            MediaTypeOptionMap.Add("LIGHT_BOND_TYPE", "lightBond");
            MediaTypeOptionMap.Add("PAPERBOARD_221_255G", "lightPaperboard");
            MediaTypeOptionMap.Add("PAPERBOARD_256_300G", "Paperboard");
            MediaTypeOptionMap.Add("PAPERBOARD_301G_PLUS", "heavyPaperboard");

        }

        /// <summary>
        /// Empties every option map and UPDFeatureMap so that loadFeatureMap can run again. The
        /// dictionary instances stay the same, so a FeatureAndOption kept from before the clear
        /// sees the refilled options after the next load.
        /// </summary>
        public static void ClearMap()
        {
            DuplexOptionMap.Clear();
            DuplexFalseOptionMap.Clear();
            StaplingOptionMap.Clear();
            PaperSizeOptionMap.Clear();
            PunchingOptionMap.Clear();
            OutputBinOptionMap.Clear();
            FoldOptionMap.Clear();
            InputBinOptionMap.Clear();
            NUpOptionMap.Clear();
            PQOptionMap.Clear();
            CollateOptionMap.Clear();
            BookletOptionMap.Clear();
            MediaTypeOptionMap.Clear();
            ColorModeOptionMap.Clear();
            EconoModeOptionMap.Clear();
            JobStorageAndSecurePrintingOptionMap.Clear();
            // UPDFeatureMap has to be cleared as well. If only the option maps were emptied, the
            // next loadFeatureMap would refill them and then throw at its first feature Add,
            // DuplexEdge.
            UPDFeatureMap.Clear();
        }

        /// <summary>
        /// Pairs a target feature name with the dictionary that converts source option values for
        /// it; one dictionary instance can back several of these objects.
        /// </summary>
        public class FeatureAndOption
        {
            /// <summary>
            /// Stores the given dictionary reference rather than a copy, so any later Add or Clear
            /// on that map shows through OptionMap.
            /// </summary>
            public FeatureAndOption(string FeatureName, Dictionary<string, string> OptionMap)
            {
                this.FeatureName = FeatureName;
                this.OptionMap = OptionMap;
            }
            public string FeatureName { get; set; }
            /// <summary>
            /// Assigning a new dictionary here changes only this object, but adding to the existing
            /// dictionary changes every feature that shares it.
            /// </summary>
            public Dictionary<string, string> OptionMap { get; set; }
        }

    }

}
