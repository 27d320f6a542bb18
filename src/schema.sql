-- The local project database: every table and column that the library reads or writes.
CREATE TABLE ActualMaterialCommon (
    MaterialID INTEGER, MaterialName VARCHAR(255), MaterialTypeID INTEGER, Alias VARCHAR(255),
    AvailablePressure DOUBLE, AvailablePressureUOM VARCHAR(50), AvailableTemperature DOUBLE,
    AvailableTemperatureUOM VARCHAR(50), Class VARCHAR(255), Cost DOUBLE, CostUOM VARCHAR(50),
    WhoEntered VARCHAR(255), DataSource VARCHAR(255), Description VARCHAR(255), SafetyNote VARCHAR(255),
    CompanyCode VARCHAR(255), CASCode VARCHAR(255), SAPCode VARCHAR(255), PurchasingCode VARCHAR(255),
    MSDSCode VARCHAR(255), Comments VARCHAR(255), TimeStamp DATETIME);
CREATE TABLE ActualMaterialProperty (
    MaterialID INTEGER, MaterialPropertyID INTEGER, PropertyName VARCHAR(255), DoubleValue DOUBLE,
    TextValue VARCHAR(255), IntegerValue INTEGER, ValueUOM VARCHAR(50));
CREATE TABLE MaterialProperty (MaterialPropertyID INTEGER, PropertyName VARCHAR(255));
CREATE TABLE CustomMaterialProperty (MaterialPropertyID INTEGER, PropertyName VARCHAR(255), ValidationRule INTEGER);
CREATE TABLE CustomMaterialPropertyDropDown (MaterialPropertyID INTEGER, PropertyDropDownChoices VARCHAR(255));
CREATE TABLE MaterialComposition (
    MaterialID INTEGER, ComponentID INTEGER, Phase VARCHAR(50), Amount DOUBLE, AmountUOM VARCHAR(50));
CREATE TABLE MaterialServerInfo (
    BatchPlusMaterialID INTEGER, ServerMaterialID INTEGER, ServerMaterialName VARCHAR(255),
    ServerName VARCHAR(255), ServerDataBankName VARCHAR(255), MaterialTimeStamp DATETIME);

CREATE TABLE ActualEquipmentCommon (
    ActualEquipmentID INTEGER, EquipmentClassID INTEGER, PlantID INTEGER, AreaID INTEGER,
    FactoryID INTEGER, BuildingID INTEGER, BPTag VARCHAR(255), Manufacturer VARCHAR(255),
    SerialNumber VARCHAR(255), ModelNumber VARCHAR(255), Description VARCHAR(255), SafetyNote VARCHAR(255),
    CompanyCode VARCHAR(255), COMMENTS VARCHAR(255), SAPNumber VARCHAR(255), MinimumDesignPressure DOUBLE,
    MaximumDesignPressure DOUBLE, MinimumDesignTemperature DOUBLE, MaximumDesignTemperature DOUBLE,
    PressureUOM VARCHAR(50), TemperatureUOM VARCHAR(50), Pool BIT);
CREATE TABLE ActualEquipmentProperty (
    ActualEquipmentID INTEGER, EquipmentPropertyID INTEGER, PropertyName VARCHAR(255), DoubleValue DOUBLE,
    ValueUOM VARCHAR(50), TextValue VARCHAR(255));
CREATE TABLE EquipmentProperty (EquipmentPropertyID INTEGER, PropertyName VARCHAR(255));
CREATE TABLE CustomEquipmentProperty (EquipmentPropertyID INTEGER, PropertyName VARCHAR(255), ValidationRule INTEGER);
CREATE TABLE CustomEquipmentPropertyDropDown (EquipmentPropertyID INTEGER, PropertyDropDownChoices VARCHAR(255));
CREATE TABLE EquipmentServerInfo (
    BatchPlusEquipmentID INTEGER, ServerEquipmentID INTEGER, ServerEquipmentName VARCHAR(255),
    ServerName VARCHAR(255), ServerDataBankName VARCHAR(255), EquipmentTimeStamp DATETIME);
CREATE TABLE EquipmentPool (EquipmentPoolID INTEGER, EquipmentID INTEGER);
CREATE TABLE AssociatedEquipment (ActualEquipmentID INTEGER, AssociatedEquipmentID INTEGER);
CREATE TABLE EquipmentClass (EquipmentClassID INTEGER, ClassName VARCHAR(255));
CREATE TABLE CustomEquipmentClass (
    EquipmentClassID INTEGER, ClassName VARCHAR(255), EquipmentType VARCHAR(255),
    CapacitySizingBasis VARCHAR(255), Description VARCHAR(255), BaseCapacity DOUBLE,
    BaseCapacityUOM VARCHAR(50), BaseCost DOUBLE, BaseCostUOM VARCHAR(50), BaseYear INTEGER, CostExponent DOUBLE);
CREATE TABLE CustomEquipmentClassPropertyAssociation (
    EquipmentClassID INTEGER, EquipmentPropertyID INTEGER, PropertyUOMBasis VARCHAR(50));
CREATE TABLE CustomEquipmentDropDown (
    DropDownCategory VARCHAR(255), EquipClassID INTEGER, Description1 VARCHAR(255), Description2 VARCHAR(255));
CREATE TABLE Plant (PlantID INTEGER PRIMARY KEY AUTOINCREMENT, PlantName VARCHAR(255));
CREATE TABLE [Plant-To-Project] (PlantID INTEGER, ProjectID INTEGER, PlantName VARCHAR(255));
