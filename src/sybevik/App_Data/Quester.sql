-- Database Quester: the quiz area (src/GARVODEX).
-- Only the tables and columns that the site's pages use, with sample data for user 1.

CREATE TABLE [dbo].[tblWordsQ] (
    WordId int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    UserId int NULL,
    Word nvarchar(max) NULL,
    Phrase nvarchar(max) NULL,
    Hint nvarchar(max) NULL,
    Definition nvarchar(max) NULL,
    AdditionalInfo nvarchar(max) NULL,
    IsFav nvarchar(50) NULL,
    IsSkip nvarchar(50) NULL,
    Appearance int NULL,
    TWrongAppearance int NULL,
    Score int NULL
);

CREATE TABLE [dbo].[tblRandomWordsQ] (
    UserId int NULL,
    WordId int NOT NULL,
    Word nvarchar(max) NULL
);

CREATE TABLE [dbo].[tblRandomDefinitionsQ] (
    UserId int NULL,
    WordId int NOT NULL,
    Definition nvarchar(max) NULL
);

CREATE TABLE [dbo].[tblTestsQ] (
    TestId int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    UserId int NULL,
    TestType nvarchar(50) NULL,
    StartTime datetime NULL,
    EndTime datetime NULL,
    Status nvarchar(50) NULL,
    IsArchived nvarchar(50) NULL,
    Score int NULL,
    IsPerWordTime bit NULL,
    sharedTest_UId int NULL
);

CREATE TABLE [dbo].[tblNotesQ] (
    NoteId int IDENTITY(1,1) PRIMARY KEY NOT NULL,
    UserId int NULL,
    Category nvarchar(max) NULL,
    Title nvarchar(max) NULL,
    NoteContent nvarchar(max) NULL
);
GO

-- Words 1-6; favourite: 2.
INSERT INTO [dbo].[tblWordsQ] (UserId, Word, Phrase, Hint, Definition, AdditionalInfo, IsFav, IsSkip, Appearance, TWrongAppearance, Score) VALUES
    (1, N'benevolent', N'a benevolent smile', N'kind', N'well meaning and kindly', N'synonym: charitable', 'No', 'No', 10, 2, 80),
    (1, N'diligent', N'a diligent student', N'hard working', N'careful and hard working in tasks', N'synonym: industrious', 'Yes', 'No', 5, 1, 80),
    (1, N'eloquent', N'an eloquent speech', N'speaks well', N'fluent and persuasive in speaking', N'synonym: articulate', 'No', 'No', 4, 2, 50),
    (1, N'frugal', N'a frugal meal', N'spends little', N'sparing with money or food', N'synonym: thrifty', 'No', 'No', 0, 0, 0),
    (1, N'pragmatic', N'a pragmatic approach', N'practical', N'dealing with things sensibly', N'synonym: realistic', 'No', 'No', 3, 0, 100),
    (1, N'tenacious', N'a tenacious defender', N'never gives up', N'holding firmly to something', N'synonym: persistent', 'No', 'No', 6, 3, 50);

-- Tests 1-2, both complete and archived: scores 80 and 85, average 82.
INSERT INTO [dbo].[tblTestsQ] (UserId, TestType, StartTime, EndTime, Status, IsArchived, Score, IsPerWordTime, sharedTest_UId) VALUES
    (1, N'Word', '2026-01-11 10:00:00', '2026-01-11 10:20:00', N'Complete', N'Yes', 80, 0, NULL),
    (1, N'Definition', '2026-01-14 19:00:00', '2026-01-14 19:25:00', N'Complete', N'Yes', 85, 1, NULL);

INSERT INTO [dbo].[tblNotesQ] (UserId, Category, Title, NoteContent) VALUES
    (1, N'', N'Quiz tips', N'read every option before answering'),
    (1, N'', N'Hard words', N'eloquent and tenacious need more practice'),
    (1, N'', N'Weekly goals', N'finish two quizzes each week');
GO
