-- Reports, one printed line each, the add-on's foreign keys (FK_BXP_...) in schema #SCHEMANAME# whose rows point at
-- nothing (SAP HANA; read by BxPPSDALModule.ValidateFKConstraints, which puts in the schema and returns the messages).
DO BEGIN
    USING SQLSCRIPT_PRINT AS PRINT;
    DECLARE n INT;
    DECLARE CURSOR fks FOR
        SELECT CONSTRAINT_NAME, TABLE_NAME, COLUMN_NAME, REFERENCED_TABLE_NAME, REFERENCED_COLUMN_NAME
        FROM SYS.REFERENTIAL_CONSTRAINTS
        WHERE SCHEMA_NAME = '#SCHEMANAME#' AND CONSTRAINT_NAME LIKE 'FK\_BXP\_%' ESCAPE '\'
        ORDER BY CONSTRAINT_NAME;
    FOR fk AS fks DO
        EXECUTE IMMEDIATE 'SELECT COUNT(*) FROM "#SCHEMANAME#"."' || fk.TABLE_NAME || '" t WHERE t."' || fk.COLUMN_NAME || '" IS NOT NULL'
            || ' AND NOT EXISTS (SELECT 1 FROM "#SCHEMANAME#"."' || fk.REFERENCED_TABLE_NAME || '" r WHERE r."' || fk.REFERENCED_COLUMN_NAME
            || '" = t."' || fk.COLUMN_NAME || '")' INTO n;
        IF :n > 0 THEN
            PRINT:PRINT_LINE(fk.CONSTRAINT_NAME || ': ' || :n || ' rows of ' || fk.TABLE_NAME || '.' || fk.COLUMN_NAME
                || ' not found in ' || fk.REFERENCED_TABLE_NAME || '.' || fk.REFERENCED_COLUMN_NAME || '.');
        END IF;
    END FOR;
END
