CREATE TABLE [dbo].[Orders] (
    [OrderId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Customer] nvarchar(100) NOT NULL,
    [Placed] datetime NULL
)
GO
--- <summary>
--- Adds an order.
--- </summary>
--- <param name="Customer">Who placed it.</param>
CREATE PROCEDURE [dbo].[Orders_Add] (
    @OrderId int OUTPUT,
    @Customer nvarchar(100)
)
AS
INSERT INTO [dbo].[Orders] ([Customer], [Placed]) VALUES (@Customer, GETDATE())
SET @OrderId = SCOPE_IDENTITY()
GO
CREATE PROC [dbo].[Orders_List] @Customer sysname AS
SELECT * FROM [dbo].[Orders] WITH (NOLOCK) WHERE [Customer] = @Customer
GO
