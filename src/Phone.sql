CREATE TABLE Phone (
    Id int IDENTITY PRIMARY KEY,
    Number nvarchar(50),
    Contact_name nvarchar(50),
    Gmail nvarchar(50),
    Address nvarchar(100),
    Address2 nvarchar(100),
    Address3 nvarchar(100),
    Address4 nvarchar(100)
);
