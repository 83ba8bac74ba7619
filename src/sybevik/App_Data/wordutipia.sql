-- Database wordutipia: the main site (src/BRADENO) and the question area (src/BRADENO/DAL).
-- Only the tables and columns that the site's pages use, with sample data for user 1.

CREATE TABLE [dbo].[tblWords] (
    WordId int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    UserId int NULL,
    Word nvarchar(max) NULL,
    Pronunciation nvarchar(max) NULL,
    Phrase nvarchar(max) NULL,
    Hint nvarchar(max) NULL,
    Definition nvarchar(max) NULL,
    AdditionalInfo nvarchar(max) NULL,
    CategoryId int NULL,
    IsTestWord nvarchar(50) NULL,
    IsFav nvarchar(50) NULL,
    IsSkip nvarchar(50) NULL,
    IsShared nvarchar(50) NULL,
    Appearance int NULL,
    TWrongAppearance int NULL,
    Score int NULL
);

CREATE TABLE [dbo].[tblRandomWords] (
    UserId int NULL,
    WordId int NOT NULL,
    Word nvarchar(max) NULL
);

CREATE TABLE [dbo].[tblRandomDefinitions] (
    UserId int NULL,
    WordId int NOT NULL,
    Definition nvarchar(max) NULL
);

CREATE TABLE [dbo].[tblTests] (
    TestId int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    UserId int NULL,
    TestType nvarchar(50) NULL,
    StartTime datetime NULL,
    EndTime datetime NULL,
    Status nvarchar(50) NULL,
    IsArchived nvarchar(50) NULL,
    Score int NULL,
    IsPerWordTime bit NULL,
    sharedTest_UID int NULL
);

CREATE TABLE [dbo].[tblNotes] (
    NoteId int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    UserId int NULL,
    Category nvarchar(max) NULL,
    Title nvarchar(max) NULL,
    NoteContent nvarchar(max) NULL
);

CREATE TABLE [dbo].[tblCategoryC] (
    CategoryId int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    UserId int NULL,
    Category nvarchar(max) NULL
);

CREATE TABLE [dbo].[tblWordsC] (
    WordId int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    UserId int NULL,
    Word nvarchar(max) NULL,
    Phrase nvarchar(max) NULL,
    Hint nvarchar(max) NULL,
    Definition nvarchar(max) NULL,
    AdditionalInfo nvarchar(max) NULL,
    CategoryId int NULL,
    SubCategoryId int NULL,
    IsTestWord nvarchar(50) NULL,
    IsFav nvarchar(50) NULL,
    IsSkip nvarchar(50) NULL,
    IsShared nvarchar(50) NULL,
    Appearance int NULL,
    TWrongAppearance int NULL,
    Score int NULL
);

CREATE TABLE [dbo].[tbl_AnswerC] (
    answer_Id int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    WordId int NULL,
    answer_Text nvarchar(max) NULL,
    answer_Correct bit NULL
);
GO

-- Words 1-7; shared: 1, 2, 4, 6; favourite: 1, 3, 6.
INSERT INTO [dbo].[tblWords] (UserId, Word, Pronunciation, Phrase, Hint, Definition, AdditionalInfo, CategoryId, IsTestWord, IsFav, IsSkip, IsShared, Appearance, TWrongAppearance, Score) VALUES
    (1, N'ephemeral', N'ih-FEM-er-uhl', N'the ephemeral beauty of a sunset', N'lasts a very short time', N'lasting for a very short time', NULL, NULL, 'No', 'Yes', 'No', 'Yes', 10, 3, 70),
    (1, N'ubiquitous', N'yoo-BIK-wi-tuhs', N'phones are ubiquitous today', N'found everywhere', N'present or found everywhere', NULL, NULL, 'No', 'No', 'No', 'Yes', 8, 2, 75),
    (1, N'candid', N'KAN-did', N'a candid interview', N'honest', N'truthful and straightforward', NULL, NULL, 'No', 'Yes', 'No', 'No', 5, 1, 80),
    (1, N'meticulous', N'muh-TIK-yuh-luhs', N'a meticulous plan', N'very careful', N'showing great attention to detail', NULL, NULL, 'No', 'No', 'No', 'Yes', 4, 2, 50),
    (1, N'gregarious', N'gri-GAIR-ee-uhs', N'a gregarious host', N'likes company', N'fond of the company of others', NULL, NULL, 'No', 'No', 'No', 'No', 0, 0, 0),
    (1, N'lucid', N'LOO-sid', N'a lucid explanation', N'clear', N'expressed clearly and easy to understand', NULL, NULL, 'No', 'Yes', 'No', 'Yes', 6, 3, 50),
    (1, N'resilient', N'ri-ZIL-yuhnt', N'a resilient community', N'bounces back', N'able to recover quickly from difficulties', NULL, NULL, 'No', 'No', 'No', 'No', 2, 0, 100);

-- Tests 1-2, both complete and archived: scores 70 and 75, average 72.
INSERT INTO [dbo].[tblTests] (UserId, TestType, StartTime, EndTime, Status, IsArchived, Score, IsPerWordTime, sharedTest_UID) VALUES
    (1, N'Word', '2026-01-10 09:00:00', '2026-01-10 09:15:00', N'Complete', N'Yes', 70, 0, NULL),
    (1, N'Definition', '2026-01-12 18:30:00', '2026-01-12 18:50:00', N'Complete', N'Yes', 75, 1, NULL);

INSERT INTO [dbo].[tblNotes] (UserId, Category, Title, NoteContent) VALUES
    (1, N'', N'Greek roots', N'chronos means time, logos means word'),
    (1, N'', N'Latin phrases', N'carpe diem means seize the day'),
    (1, N'', N'Exam plan', N'revise ten words every evening');

-- Category 1 is the no-category choice that a question without a new category gets.
INSERT INTO [dbo].[tblCategoryC] (UserId, Category) VALUES
    (1, N'No category'),
    (1, N'Science'),
    (1, N'History');

-- Questions 1-4; favourite: 1, 3.
INSERT INTO [dbo].[tblWordsC] (UserId, Word, Phrase, Hint, Definition, AdditionalInfo, CategoryId, SubCategoryId, IsTestWord, IsFav, IsSkip, IsShared, Appearance, TWrongAppearance, Score) VALUES
    (1, N'What is the chemical symbol for water?', N'', N'', N'', N'', 2, 0, 'No', 'Yes', 'No', 'Yes', 0, 0, NULL),
    (1, N'Which planet is known as the Red Planet?', N'', N'', N'', N'', 2, 0, 'No', 'No', 'No', 'Yes', 0, 0, NULL),
    (1, N'In which year did the Second World War end?', N'', N'', N'', N'', 3, 0, 'No', 'Yes', 'No', 'Yes', 0, 0, NULL),
    (1, N'How many days are in a leap year?', N'', N'', N'', N'', 1, 0, 'No', 'No', 'No', 'Yes', 0, 0, NULL);

INSERT INTO [dbo].[tbl_AnswerC] (WordId, answer_Text, answer_Correct) VALUES
    (1, N'H2O', 1), (1, N'CO2', 0), (1, N'O2', 0), (1, N'NaCl', 0),
    (2, N'Venus', 0), (2, N'Mars', 1), (2, N'Jupiter', 0), (2, N'Saturn', 0),
    (3, N'1918', 0), (3, N'1939', 0), (3, N'1945', 1), (3, N'1950', 0),
    (4, N'364', 0), (4, N'365', 0), (4, N'366', 1), (4, N'367', 0);
GO
