-- Sample database for the SQL Server stand-in (stubs/SqlServer), run by SQLite at its start.
-- Tables go to the attached database dbo; GETDATE() and DATEADD are the stand-in's functions.
CREATE TABLE [dbo].[alarms] ([AlarmID] int IDENTITY(1,1), [DBDateTime] datetime, [Description] nvarchar(100));
INSERT INTO [dbo].[alarms] VALUES (1, DATEADD(day, -1, GETDATE()), 'Door forced open');
INSERT INTO [dbo].[alarms] VALUES (2, DATEADD(day, -30, GETDATE()), 'Old alarm');

CREATE TABLE [dbo].[audits] ([AuditID] int IDENTITY(1,1), [AuditDateTime] datetime, [Operator] nvarchar(50));
INSERT INTO [dbo].[audits] VALUES (1, DATEADD(day, -2, GETDATE()), 'admin');
INSERT INTO [dbo].[audits] VALUES (2, DATEADD(day, -60, GETDATE()), 'old operator');

CREATE TABLE [dbo].[transactions] ([TransactionID] int IDENTITY(1,1), [EventDateTime] datetime, [CardNumber] int);
INSERT INTO [dbo].[transactions] VALUES (1, DATEADD(day, -3, GETDATE()), 1001);
INSERT INTO [dbo].[transactions] VALUES (2, DATEADD(day, -10, GETDATE()), 1002);

CREATE TABLE [dbo].[AllTypes] ([Id] int IDENTITY(1,1), [Quantity] int, [SmallValue] smallint, [TinyValue] tinyint,
    [Name] nvarchar(50), [Code] nchar(4), [Notes] ntext, [Created] datetime, [Changed] datetime2, [Started] smalldatetime,
    [Label] varchar(20), [Flag] char(1), [Memo] text, [Active] bit, [Amount] numeric(10,2), [Big] bigint,
    [RowGuid] uniqueidentifier, [Data] varbinary(16), [Ratio] float, [Weight] real,
    [Price] money, [Rate] decimal(9,4), [Due] date, [Opens] time);
INSERT INTO [dbo].[AllTypes] VALUES (1, 42, 7, 200, 'O''Brien', 'AB12', 'long note', '2024-03-01 10:20:30', '2024-03-02 11:00:00',
    '2024-03-03 12:00:00', 'plain', 'Y', 'memo text', 1, 1234.5, 9000000000, '0f8fad5b-d9cb-469f-a165-70867728950e', X'DEADBEEF', 2.5, 1.25,
    12.5, 3.1416, '2024-03-04', '08:30:15.5');
INSERT INTO [dbo].[AllTypes] VALUES (2, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);
