CREATE TABLE ResourceStrings
(
    ResourceSet nvarchar(256) NOT NULL,
    Culture nvarchar(20) NOT NULL,
    Name nvarchar(256) NOT NULL,
    Value nvarchar(4000),
    PRIMARY KEY (ResourceSet, Culture, Name)
);
