-- Reports, one info message (PRINT) each, the add-on's foreign keys (FK_BXP_..., see fkconstraints.sql) whose rows
-- point at nothing (SQL Server; read by BxPPSDALModule.ValidateFKConstraints, which returns the messages).
DECLARE @fk sysname, @tab sysname, @col sysname, @reftab sysname, @refcol sysname, @sql nvarchar(max), @n int;
DECLARE fks CURSOR LOCAL FAST_FORWARD FOR
    SELECT fk.name, OBJECT_NAME(fkc.parent_object_id), pc.name, OBJECT_NAME(fkc.referenced_object_id), rc.name
    FROM sys.foreign_keys fk
    JOIN sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id
    JOIN sys.columns pc ON pc.object_id = fkc.parent_object_id AND pc.column_id = fkc.parent_column_id
    JOIN sys.columns rc ON rc.object_id = fkc.referenced_object_id AND rc.column_id = fkc.referenced_column_id
    WHERE fk.name LIKE 'FK[_]BXP[_]%'
    ORDER BY fk.name;
OPEN fks;
FETCH NEXT FROM fks INTO @fk, @tab, @col, @reftab, @refcol;
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @sql = N'SELECT @n = COUNT(*) FROM ' + QUOTENAME(@tab) + N' t WHERE t.' + QUOTENAME(@col) + N' IS NOT NULL'
        + N' AND NOT EXISTS (SELECT 1 FROM ' + QUOTENAME(@reftab) + N' r WHERE r.' + QUOTENAME(@refcol) + N' = t.' + QUOTENAME(@col) + N')';
    EXEC sp_executesql @sql, N'@n int OUTPUT', @n = @n OUTPUT;
    IF @n > 0
        PRINT @fk + N': ' + CAST(@n AS nvarchar(20)) + N' rows of ' + @tab + N'.' + @col + N' not found in ' + @reftab + N'.' + @refcol + N'.';
    FETCH NEXT FROM fks INTO @fk, @tab, @col, @reftab, @refcol;
END
CLOSE fks;
DEALLOCATE fks;
