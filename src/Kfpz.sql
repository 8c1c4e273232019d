-- Kfpz: tabele programu w bazie firmy, których nie tworzy EnsureSettings
create table Braretec_Kfpz_Ustawienia (
    Nazwa nvarchar(100) null,
    NazwaWydr nvarchar(100) null,
    Ulica nvarchar(60) null,
    NrDomu nvarchar(15) null,
    NrLokalu nvarchar(15) null,
    Kod nvarchar(10) null,
    Miasto nvarchar(60) null,
    NrRejonu nvarchar(20) null,
    NrUmowy nvarchar(20) null,
    LicOsob nvarchar(50) null,
    NrSeryjny nvarchar(32) null
);

create table zz_Kfpz_wykazosob (
    id int not null,
    ZaWszystkiePracownikow nvarchar(200) null,
    constraint PK_zz_Kfpz_wykazosob primary key (id)
);

create table Zzzqa_Obnonix_Ustawienia (
    UsId int not null,
    UsMailEmail nvarchar(100) null,
    UsMailSMTP nvarchar(100) null,
    UsMailUser nvarchar(100) null,
    UsMailPass nvarchar(200) null,
    UsMailPort nvarchar(5) null,
    UsMailName nvarchar(100) null,
    UsMailCopyUkr nvarchar(100) null,
    UsSmsAdres nvarchar(100) null,
    UsSmsHaslo nvarchar(200) null,
    UsSmsLogin nvarchar(100) null,
    UsSmsPoleod nvarchar(100) null,
    constraint PK_Zzzqa_Obnonix_Ustawienia primary key (UsId)
);

insert into Zzzqa_Obnonix_Ustawienia (UsId) values (1);
