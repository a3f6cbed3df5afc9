-- The tables of mydbEntities1 and shoppingCartEntities4 (src/Models/*.ssdl), for MariaDB.
CREATE TABLE Admins (Id int AUTO_INCREMENT PRIMARY KEY, name varchar(255), email varchar(255), password varchar(255));
CREATE TABLE users (Id int AUTO_INCREMENT PRIMARY KEY, name varchar(255), email varchar(255), password varchar(255), phone varchar(255));
CREATE TABLE Ads (Id int AUTO_INCREMENT PRIMARY KEY, category varchar(255), subtype varchar(255), title varchar(255),
  description varchar(1000), file varchar(1000), price_ int NOT NULL, userid int NULL REFERENCES users (Id));
CREATE TABLE categories (Id int AUTO_INCREMENT PRIMARY KEY, name varchar(255));
CREATE TABLE subtypes (Id int AUTO_INCREMENT PRIMARY KEY, name varchar(255), catid int NOT NULL REFERENCES categories (Id));
CREATE TABLE Contacts (Id int AUTO_INCREMENT PRIMARY KEY, queries varchar(1000), userid int NOT NULL REFERENCES users (Id));
CREATE TABLE unregistereds (Id int AUTO_INCREMENT PRIMARY KEY, email varchar(255), phone varchar(255));
CREATE TABLE Products (Tittle varchar(255) PRIMARY KEY, Price int NOT NULL);
