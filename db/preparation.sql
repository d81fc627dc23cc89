-- preparation.mdb: drugs for prescriptions (international nonproprietary names).
create table Preparation (
	Id integer primary key autoincrement,
	Description text
);

insert into Preparation (Description) values ('Парацетамол');
insert into Preparation (Description) values ('Ибупрофен');
insert into Preparation (Description) values ('Ацетилсалициловая кислота');
insert into Preparation (Description) values ('Диклофенак');
insert into Preparation (Description) values ('Метамизол натрия');
insert into Preparation (Description) values ('Амоксициллин');
insert into Preparation (Description) values ('Амоксициллин + Клавулановая кислота');
insert into Preparation (Description) values ('Азитромицин');
insert into Preparation (Description) values ('Цефтриаксон');
insert into Preparation (Description) values ('Ципрофлоксацин');
insert into Preparation (Description) values ('Метформин');
insert into Preparation (Description) values ('Гликлазид');
insert into Preparation (Description) values ('Инсулин гларгин');
insert into Preparation (Description) values ('Эналаприл');
insert into Preparation (Description) values ('Лизиноприл');
insert into Preparation (Description) values ('Периндоприл');
insert into Preparation (Description) values ('Лозартан');
insert into Preparation (Description) values ('Амлодипин');
insert into Preparation (Description) values ('Бисопролол');
insert into Preparation (Description) values ('Метопролол');
insert into Preparation (Description) values ('Индапамид');
insert into Preparation (Description) values ('Гидрохлоротиазид');
insert into Preparation (Description) values ('Фуросемид');
insert into Preparation (Description) values ('Спиронолактон');
insert into Preparation (Description) values ('Аторвастатин');
insert into Preparation (Description) values ('Симвастатин');
insert into Preparation (Description) values ('Клопидогрел');
insert into Preparation (Description) values ('Варфарин');
insert into Preparation (Description) values ('Нитроглицерин');
insert into Preparation (Description) values ('Дигоксин');
insert into Preparation (Description) values ('Омепразол');
insert into Preparation (Description) values ('Пантопразол');
insert into Preparation (Description) values ('Домперидон');
insert into Preparation (Description) values ('Дротаверин');
insert into Preparation (Description) values ('Лоратадин');
insert into Preparation (Description) values ('Цетиризин');
insert into Preparation (Description) values ('Сальбутамол');
insert into Preparation (Description) values ('Будесонид');
insert into Preparation (Description) values ('Преднизолон');
insert into Preparation (Description) values ('Амброксол');
insert into Preparation (Description) values ('Ацетилцистеин');
insert into Preparation (Description) values ('Левотироксин натрия');
