-- 晨间日记的数据表：构建时由此生成程序旁的数据文件 MorningDiary.mdb（已有则不动）
create table SystemConfig (ConfigItem varchar(255), ConfigValue text, CryptFlag int);
create table DiaryContent (DiaryDate datetime, CryptFlag int, Content1 text, Content2 text, Content3 text, Content4 text,
    Content5 text, Content6 text, Content7 text, Content8 text);
create table DiaryStatus (DiaryDate datetime, Weather varchar(255), Emotion varchar(255), Health varchar(255),
    Wakeup datetime, Gotobed datetime);
create table SpecialDay (DiaryDate datetime, Type varchar(255), Comment varchar(255), Health varchar(255),
    Wakeup datetime, Gotobed datetime);
insert into SystemConfig (ConfigItem, ConfigValue, CryptFlag) values ('Title1', '01', 0), ('Title2', '02', 0),
    ('Title3', '03', 0), ('Title4', '04', 0), ('Title5', '05', 0), ('Title6', '06', 0), ('Title7', '07', 0), ('Title8', '08', 0);
