using System;
using System.Reflection;
using System.Resources;

namespace calnoVio.PHAGlobal.Classes
{
    /// <summary>
    /// Gives access to the text resources that report strings are read from.
    /// </summary>
    public class Translation
    {
        public static ResourceManager rm;
		public static ResourceManager rmMessages;

        /// <summary>
        /// Message identifiers with explicit numbers. The trailing comments give the English text
        /// each one maps to. No member has the value 104.
        /// </summary>
        public enum Messages
        {
            ContainsSpecialCharacters = 1, //The name you have chosen contains characters that are not allowed.
            CannotBeBlank = 2, //Value cannot be left blank.
            ConfirmRename = 3, //You have  unsaved rename of node on the study explorer, \ndo you want to save it before backing up?
            NodeNameExists = 4, //A node with the same name exists.
            ConfirmRemoveNode = 5, //Do you want to remove {node}?
            CannotDeleteOnlyNode = 6, //You cannot delete only node. To start a new study, open a new one.
            ConfirmSave = 7, //Do you want to save changes to {name}?
            BackupSuccess = 8, //Study {study} has been backed up to {location}
            ConfirmDeleteGeneric = 9, //Are you sure you want to delete {value}?
            ValueAlreadyExistsGeneric = 10, //{value} already exists.
            SelectStudyTemplate = 11, //Please select a study template.
            SelectAColumn = 12, //Please select a column.
            NumbersOnly = 13, //You can only enter numbers in this column.
            CannotDeleteOnlyConsequence = 14, //You cannot delete all consequences.
            SaveBackupFileAsAStudy = 15, //Do you want to save backup file {name} as a new study?
            ConfirmCopyNode = 16, //Are you sure you want to copy node {node}?
            SaveFormatFilter = 17, //Saved HAZOP files (*.hazop)
            CannotHideLCR = 18, //You cannot hide {column} as it is required for PHAGlobal functionality to function normally.
            CannotHideAllColumns = 19, //You cannot hide all columns.
            NoHiddenColumns = 20, //No hidden columns were found.
            SpellCheckComplete = 21, //Spell Check Complete. {count} corrections were made.
            UserDictionaryEmpty = 22, //User Dictionary is Empty. Please add additional entries.
            RiskMatrixApplied = 23, //Risk Matrix has been applied.
            FileIsLocked = 24, //{file} is unavailable for changes as it is being used by another user Access has been switched to viewer mode. Please try again and if issue persists contact the study owner to ensure no one else is trying to update this file.
            TemplateNameExists = 25, //This template name is already used. Please choose a new one.
            SelectAtLeastOneColumn = 26, //Please select at least one column.
            PleaseSpecifyReportLocation = 27, //Please specify report location
            CheckImportedRiskLevel = 28, //Unexpected risk levels found on imported RiskMatrix. Please check and retry importing.
            PleaseSelectAtLeastNode = 29, //Please select at least one node.
            ReportIsOpen = 30, //You can't selet the current report for the process. Please close the report and try again.
            CannotAddSpecialCharacters = 31, //Cannot have special characters '* $ / < > ? [ \ ] : | #
            CannotDeleteFrequency = 32, //Cannot delete {value} as it is in use in the study.Please replace it to proceed.
            RiskLevelColorAlreadyExists = 33, //{riskLevel} has already bee selected.
            UsavedRiskMatrix = 34, //There are unsaved changes in the risk matrix. Please save it before generating a report.
            FieldMissing = 35, //{field} is not specified for Node:{node} Incident:{incident}
            NoNodeSelected = 36, //No node found to move.
            UnrecognizedFileType = 37, //Unrecognized file type.
            UnabeToReadFile = 38, //Unable to read the selected file.
            CannotSave = 39, //An error occured on creating the applications's root folder. Unablet to save the file.
            ColumnNameUnique = 40, //Column name must be Unique in each template.
            ParentFieldIsMandatory = 41, //This field is mandatory.
            NoNumberingForParent = 42, //No numbering for incident types.
            NoColumnsSelected = 43, //No columns were selected. Cannot generate report.
            WillNotChange = 44, //{column} will not change for selected rows{at}{pageRow}{on}{pageCol}
            CannotPaste = 45, //The cells you are trying to paste are incompatible with the existing formatting.
            LookUpRequired = 46, //Lookup is required for Node Assessment columns. Please set it.
            LookUpUnique = 47, //Lookup for Node Assessment columns must unique in the template.
            NomatchingCells = 48, //No Cells match the text you entered.
            FolderDoestExist = 49, //Please check the file location. Folder does not exist.
            CannotMoveColumn = 50, //You cannot move column to one of the fixed column location
            Incompatible = 51, //The cells you are trying to paste are incompatible with the existing formatting.
            AreyouSure = 52, //Are you sure?
            ReportGenerated = 53, //Report Generated. {folderPathLink}
            ReportGenerationInProgress = 54, //Report Generation in progress....
            MovingItem = 55, //Moving item.....
            StudyAlreadOpen = 56, //This Study is already open.
            ReferencesInStudy = 57, //Template Name {templateName} is referenced in the study. Please review.
            TemplateSaved = 58, //Template Saved.
            SetAsDefault = 59, //Do you want to set the saved template as default?
            SavedNode = 60, //Node was successfully saved.
            OverwriteFile = 61, //This file already exists. Last changes saved on {time}. Please click 'Overwrite' to replace this file or Cancel to pick a new location.
            CannotPasteTo = 62, //You cannot paste {name} to this location.
            CannotPasteFrom = 63, //You cannot paste {name} from this location.
            CannotCovert = 64, //A session cannot be converted to {template}.
            btnReportConfiguration = 65, //Report Configuration
            colIncident = 66, //Node/Incident
            colUnit = 67, //P&ID
            colDescription = 68, //Description
            OneColumnForEachNode = 69, //Each node's recommendations summary must include the same columns and be included on the same PSSR template. {Line} Cannot include {value} for node {node} as it is not present on node {node}'s PSSR template.
            NoCustomCols = 70, //No Recommendation records of custom columns available with selected nodes for Custom Summary of Recommendations.
            NoCustomColsForSelectedNodes = 71, //No custom columns available with selected nodes for Custom Summary of Recommendations.
            InsufficientRiskData = 72, //Insufficient Risk matrix column, Deviation column, and coordinate data. Please specify both deviation and at least one Risk matrix column coordinate for some records before printing a Risk Summary Report.
            CannotInsertDuplicates = 73, // Inserting duplicate Responsible/Status values is not permitted.
            InsufficientDataForRecommendationsSummary = 74, // Insufficient data. Please enter at least one recommendations record before printing a Summary of Recommendations.
            ColumnAlreadySelected = 75, // Selected column is already being used.
            SelectOneTemplate = 76, // Please select only one study template.
            ConfirmSelectedRowsDelete = 77, // Do you want to permanently delete all selected rows?
            templatesNotAvailable = 78,
            CannotPasteDifferentColumnLocation = 79, // Cannot paste records from {value} type columns to {value} type columns
            NoColumnsSelectedForSpellCheck = 80, // Please select at least one column for spell check.
            NoOptionsSelectedForSpellCheck = 81, // Please select at least one option for to run spell check.
            CannotDeleteMultipleCells = 82, // Rows can only be deleted individually.
            CannotHaveSpacesinDictionary = 83, // Spaces are not allowed in User Dictionary entries
            WordAlreadyInTheList = 84, //The word is already in the list.
            NoColorSelected = 85, // No risk levels were selected.
            TransferToLOPA = 86, // Transfer to LOPA?
            SelectNode = 87, // Please Select A Node
            ColumnIsEmpty = 88, // The {value} column is blank. Are you sure you would wish to continue?
            SelectLOPATemplate = 89, // Please select LOPA template.
            RemoveFromLOPA = 90, // Remove from LOPA?
            CannotDeleteAllNodes = 91, //Cannot delete all nodes. Please use remove study option.
            AtLeastOneNodeForRename = 92, // You can rename one or more nodes.
            RenameSuccessful = 93, // Successfully renamed {results} node(s)
            CannotAddBlankSeverities = 94, //Cannot have blank severities
            CannotAddBlankLikelihoods = 95, //Cannot have blank likelihoods
            AddAtleastOneSeverity = 96, //Add atleast one severity
            AddAtleastOneLikelihood = 97, //Add atleast one likelihood
            AllValuesUnique = 98, //Please ensure all locations have a unique value.
            RenameMultipleNamingConflict = 99, // At least {value} of the selected nodes would have the same node name as another node in the study. Please try a different name for the selected nodes.
            CannotRemoveNode = 100, //You cannot delete this node as it has a bowtie model attached.
            ConfirmSaveBeforeBackup = 101, // You have unsaved changes in {name}; Do you want to save your changes before backing up to {location}?
            ConfirmApplyRiskMatrix = 102,
            ConfirmSelectAllAttendees = 103,
            PleaseSelectAtLeastNodeForFilter = 105,
            SelectRiskSummaryReportType = 106,
			PleaseEnterUniqueSeverity = 107, //Please enter unique/duplicate severity/probability values.
            InvalidModifierFactorValue = 108, //Please enter a valid Modifier Factor value.
            NoSessionsToCopyFrom = 109, // No sessions found to copy attendees from.
            EnterKeyExplanation = 110,
            WidthAndHeightCantBeStringOrEmpty = 111,
            CannotClearFormattingRiskColumnPresent = 112,
            confirmPasteValues = 113,
            confirmCreatePasteStructure = 114,
			confirmPasteOverwrite = 115, //Do you want to overwrite all matching cells on {newRange}?
            CannotRenameColumn = 116, //A protected column cannot be renamed
            SelectAtLeastOnePSEItem = 117, //Please select at least one PSE item
            InvalidStatusResponsiblePSE = 118, //Please check the values for Status and Responsible selected.
            PSEItemsSaved = 119, //The PSE items were succesfully saved
			UnableToConnectToServer = 120, //Unable to connect to Server. Please check your internet and retry.
            NoPSEItemsToDisplay = 121, //No PSE items available for this revision. Please check your PSE filter settings or the study's revision.
            CannotBeMoreThan31Characters = 122, //Maximum column header length exceeded. Column names must be no more than 31 characters long.
			NoTeamFound = 123, //No team found for the study.
			ChoosePSEForm = 124, //Please select a PSE form
			CheckCredentials = 125, // Please confirm your server credentials and expert team in the 'Settings/Export to PSE' page.
            NoRiskColumnForCustomSummaryOfRecommendations = 126, // Please select at least 1 risk individual column for Custom Summary of Recommendations report
            CSVFileIsOpen = 127, //An error occurred exporting data to this CSV. Please make sure this file is not open and retry.
            RemoveFaultTreeConfirmation = 128, // Removing the Fault Tree will remove all vertical bars linking the Fault tree and Event Tree in the Bowtie.
            ApplyStatusToAll = 129, // Apply Status: {value} to all selected rows.
            ApplyResponsibleToAll = 130, // Apply Responsible: {value} to all selected rows.
            ApplyDueDateToAll = 131, // Apply Due Date: {value} to all selected rows.
        }

		public static string GetMessage(Messages m)
		{
			return "";
		}

        private string x;
        /// <summary>
        /// The constructor only records the base name "PHAReportGenerator.EN". A missing resource
        /// set shows up later, when GetString first looks up a string.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                rm = new ResourceManager(string.Format("PHAReportGenerator.EN"), Assembly.GetExecutingAssembly());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates the manager on first use. For a key that is not present,
        /// ResourceManager.GetString returns null.
        /// </summary>
        public static string GetString(string resource)
        {
            if (rm == null)
            {
                Initialize();
            }

            return rm.GetString(resource);
        }
	}
}
