-- Stands in for the company database of the ERP system: the tables Kfpz reads and does not create, with sample rows.
-- Integer: documents, Text: addresses, Address: contractors, Percent: product groups (enum names of the program)
create table Integer (
    dok_Id int not null primary key,
    dok_Typ int not null,
    dok_Podtyp int not null,
    dok_Status int not null,
    dok_NrPelny nvarchar(30) null,
    dok_DoDokNrPelny nvarchar(30) null,
    dok_DataWyst datetime not null,
    dok_PlatnikId int null,
    dok_WartNetto money not null
);
insert into Integer values (1, 2, 0, 1, 'FS 1/2025', null, '2025-03-14 00:00:00', 1, 1200.00);
insert into Integer values (2, 2, 0, 1, 'FS 2/2025', null, '2025-09-02 00:00:00', 2, 860.50);
insert into Integer values (3, 2, 0, 1, 'FS 1/2026', null, '2026-01-20 00:00:00', 1, 2450.00);
insert into Integer values (4, 2, 1, 1, 'FS 2/2026', null, '2026-04-07 00:00:00', 2, 315.99);
insert into Integer values (5, 2, 0, 2, 'FS 3/2026', null, '2026-06-30 00:00:00', 1, 99.00);
insert into Integer values (6, 2, 0, 1, 'FS 4/2026', null, '2026-11-05 00:00:00', 2, 1780.25);
insert into Integer values (7, 1, 0, 1, 'FZ 1/2026', null, '2026-02-11 00:00:00', 2, 640.00);
insert into Integer values (8, 14, 0, 1, 'KFS 1/2026', 'FS 1/2026', '2026-02-01 00:00:00', 1, -245.00);

create table Address (
    kh_Id int not null primary key,
    kh_Email nvarchar(100) null
);
insert into Address values (1, 'zakupy@hurtownia-zefir.example');
insert into Address values (2, 'biuro@sklep-pod-lipami.example');

create table Text (
    adr_Id int not null primary key,
    adr_IdObiektu int not null,
    adr_TypAdresu int not null,
    adr_Symbol nvarchar(20) null,
    adr_NazwaPelna nvarchar(200) null,
    adr_NIP nvarchar(20) null
);
insert into Text values (1, 1, 1, 'ZEFIR', 'Hurtownia Zefir Sp. z o.o.', '111-222-33-44');
insert into Text values (2, 2, 1, 'LIPY', 'Sklep Pod Lipami Jan Wiśniewski', '555-666-77-88');
insert into Text values (3, 1, 2, 'ZEFIR', 'Hurtownia Zefir - magazyn', '111-222-33-44');

create table Percent (
    Id int not null primary key,
    ProductGroup nvarchar(50) not null
);
insert into Percent values (1, 'Artykuły biurowe');
insert into Percent values (2, 'Chemia gospodarcza');
insert into Percent values (3, 'Papier');

create table ins_ident (
    ido_nazwa nvarchar(50) not null primary key,
    ido_wartosc int not null
);
insert into ins_ident values ('Percent', 3);

create table sl_PrzyczynaKorekty (
    pk_Id int not null primary key,
    pk_Nazwa nvarchar(100) not null
);
insert into sl_PrzyczynaKorekty values (1, 'Rabat potransakcyjny');
insert into sl_PrzyczynaKorekty values (2, 'Zwrot towaru');

create table FIRMA (
    NIP nvarchar(20) null,
    ksiegowosc int null,
    manager int null,
    centrala int null,
    adr_NIP int null,
    Text int null,
    adr_Id int null
);
insert into FIRMA values ('123-456-32-18', 1, 1, 1, 1, 1, 1);

create table Y01 (
    License nvarchar(100) null,
    OstatniLicz nvarchar(100) null,
    Licat nvarchar(100) null,
    ProgName nvarchar(100) null,
    Siec nvarchar(100) null,
    Hd nvarchar(100) null,
    ELVER nvarchar(100) null,
    DATA nvarchar(100) null,
    Komputer nvarchar(100) null,
    WERSJA nvarchar(100) null,
    HUID nvarchar(100) null,
    Plik nvarchar(100) null
);

insert into Braretec_Kfpz_Ustawienia (Nazwa, NazwaWydr, Ulica, NrDomu, NrLokalu, Kod, Miasto, NrRejonu, NrUmowy, LicOsob, NrSeryjny)
    values ('Przedsiębiorstwo Handlowe Kasztan', '', 'Lipowa', '12', '3', '00-950', 'Warszawa', '', 'U/7/2026', '~6F', '');
