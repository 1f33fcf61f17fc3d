/*
 * Named sensor kinds, numbered from 0 in declaration order.
 */
namespace MiviVan.IFC4 // IfcSensorTypeEnum
{

    public enum IfcSensorTypeEnum
    {
        CONDUCTANCESENSOR,
        CONTACTSENSOR,
        FIRESENSOR,
        FLOWSENSOR,
        GASSENSOR,
        HEATSENSOR,
        HUMIDITYSENSOR,
        IONCONCENTRATIONSENSOR,
        LEVELSENSOR,
        LIGHTSENSOR,
        MOISTURESENSOR,
        MOVEMENTSENSOR,
        PHSENSOR,
        PRESSURESENSOR,
        RADIATIONSENSOR,
        RADIOACTIVITYSENSOR,
        SMOKESENSOR,
        SOUNDSENSOR,
        TEMPERATURESENSOR,
        WINDSENSOR,
        /// <summary>
        /// USERDEFINED is 20 and NOTDEFINED 21. The sensors listed after them run from CO2SENSOR at
        /// 22 to WHEELSENSOR at 33, so appending keeps existing numbers while inserting shifts
        /// them.
        /// </summary>
        USERDEFINED,
        NOTDEFINED,
        CO2SENSOR,
        FROSTSENSOR,
        IDENTIFIERSENSOR,
        COSENSOR,
        EARTHQUAKESENSOR,
        FOREIGNOBJECTDETECTIONSENSOR,
        OBSTACLESENSOR,
        RAINSENSOR,
        SNOWDEPTHSENSOR,
        TRAINSENSOR,
        TURNOUTCLOSURESENSOR,
        WHEELSENSOR,
    }
}
