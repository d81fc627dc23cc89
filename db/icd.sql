-- icd.mdb: ICD-10 (МКБ-10) codes. Id is a GUID: the visit upload turns the diagnosis's Id into a Guid.
-- Code is "collate nocase": Jet finds j06.9 as J06.9.
create table icd (
	Id text primary key,
	Code text collate nocase,
	Description text
);

insert into icd (Id, Code, Description) values ('C55DFCFD-CE8F-4B4D-ACB4-F172B0DC7D73', 'A09', 'Диарея и гастроэнтерит предположительно инфекционного происхождения');
insert into icd (Id, Code, Description) values ('AB4AE6B5-D2B6-49EA-B87E-8B0A754A7859', 'B01.9', 'Ветряная оспа без осложнений');
insert into icd (Id, Code, Description) values ('86919DE8-8DC6-42BE-811F-A85EF32A8934', 'E10.9', 'Инсулинзависимый сахарный диабет без осложнений');
insert into icd (Id, Code, Description) values ('DF34139F-6B60-4FA5-8B34-8888B6DD581B', 'E11.9', 'Инсулиннезависимый сахарный диабет без осложнений');
insert into icd (Id, Code, Description) values ('A6763BF4-7B09-468C-B313-024C47D03430', 'E66.0', 'Ожирение, обусловленное избыточным поступлением энергетических ресурсов');
insert into icd (Id, Code, Description) values ('AEA37363-2E96-44CE-B85B-3F58446F346F', 'E78.0', 'Чистая гиперхолестеринемия');
insert into icd (Id, Code, Description) values ('55CFE9BB-A6C9-49C2-B4D6-1967BBFA26D0', 'F32.0', 'Депрессивный эпизод легкой степени');
insert into icd (Id, Code, Description) values ('81AC9E62-E6C7-4F06-9C6D-93C8222319B8', 'G43.0', 'Мигрень без ауры [простая мигрень]');
insert into icd (Id, Code, Description) values ('E6644DA4-E28C-4567-9798-D8B4C566406E', 'G44.2', 'Головная боль напряженного типа');
insert into icd (Id, Code, Description) values ('4863BD31-968D-4AD5-A55D-1B5D26EAEC81', 'H10.0', 'Слизисто-гнойный конъюнктивит');
insert into icd (Id, Code, Description) values ('22AE50FF-D2C8-440F-B595-E662359B4748', 'H66.9', 'Средний отит неуточненный');
insert into icd (Id, Code, Description) values ('A0477E61-28E7-410D-968C-437A22966F06', 'I10', 'Эссенциальная [первичная] гипертензия');
insert into icd (Id, Code, Description) values ('5FD7215D-29FB-429D-AF40-28C9E6E0F671', 'I11.9', 'Гипертензивная [гипертоническая] болезнь с преимущественным поражением сердца без (застойной) сердечной недостаточности');
insert into icd (Id, Code, Description) values ('B1E47272-3585-4A1A-9DF3-D673AFF181F9', 'I20.8', 'Другие формы стенокардии');
insert into icd (Id, Code, Description) values ('C15D3EB4-1079-4231-926D-DB6C1D0346E4', 'I25.1', 'Атеросклеротическая болезнь сердца');
insert into icd (Id, Code, Description) values ('ED1C4255-C61D-4C49-95DF-21CDCB3920CB', 'I48', 'Фибрилляция и трепетание предсердий');
insert into icd (Id, Code, Description) values ('2A192CD1-9744-4B48-A153-EC26FA7D41F5', 'I63.9', 'Инфаркт мозга неуточненный');
insert into icd (Id, Code, Description) values ('7583BF3B-0005-40EE-8FD9-D617A74C5393', 'I83.9', 'Варикозное расширение вен нижних конечностей без язвы или воспаления');
insert into icd (Id, Code, Description) values ('270E303C-D324-40DD-A0D6-1AD79F244B87', 'J00', 'Острый назофарингит (насморк)');
insert into icd (Id, Code, Description) values ('481C4818-6B55-43EC-AB64-096D4AD56E19', 'J02.9', 'Острый фарингит неуточненный');
insert into icd (Id, Code, Description) values ('6A8CE346-B57D-432D-AF69-F8B216FB205F', 'J03.9', 'Острый тонзиллит неуточненный');
insert into icd (Id, Code, Description) values ('214577B7-A3FB-47D7-B6EC-E5E36FB42CF2', 'J06.9', 'Острая инфекция верхних дыхательных путей неуточненная');
insert into icd (Id, Code, Description) values ('8B830A69-E4C7-405F-8AB9-1AAD0510964A', 'J11.1', 'Грипп с другими респираторными проявлениями, вирус не идентифицирован');
insert into icd (Id, Code, Description) values ('60E9E1E1-1856-46D1-8821-8A38A1B418E0', 'J18.9', 'Пневмония неуточненная');
insert into icd (Id, Code, Description) values ('3173C1D1-03D2-4A9A-8D3E-DD22C68D91E9', 'J20.9', 'Острый бронхит неуточненный');
insert into icd (Id, Code, Description) values ('25FCE197-C984-4D9B-B803-D6F70227AB40', 'J44.9', 'Хроническая обструктивная легочная болезнь неуточненная');
insert into icd (Id, Code, Description) values ('6F7D606F-167A-4578-85DA-3529C8628986', 'J45.0', 'Астма с преобладанием аллергического компонента');
insert into icd (Id, Code, Description) values ('67138C76-AF4A-4F7B-AFCE-4430FFF183F4', 'K21.9', 'Гастроэзофагеальный рефлюкс без эзофагита');
insert into icd (Id, Code, Description) values ('D34D9F3E-EF2A-4FA6-9E1C-B8BD583D5F1A', 'K29.5', 'Хронический гастрит неуточненный');
insert into icd (Id, Code, Description) values ('D957D989-C45B-4771-8E94-D2BBD0DB2202', 'K29.7', 'Гастрит неуточненный');
insert into icd (Id, Code, Description) values ('D1DDA540-DF33-43CF-84DB-743031ADD5F4', 'K80.2', 'Камни желчного пузыря без холецистита');
insert into icd (Id, Code, Description) values ('F4294CF2-8F8D-4E52-8DB9-EB81B52D5AE8', 'K81.1', 'Хронический холецистит');
insert into icd (Id, Code, Description) values ('132E90B4-869B-4CAA-B60F-B732FE478559', 'L20.8', 'Другие атопические дерматиты');
insert into icd (Id, Code, Description) values ('F7EAB10E-5CBC-4B08-B64A-B8F2D6F63ABC', 'L30.9', 'Дерматит неуточненный');
insert into icd (Id, Code, Description) values ('C1F083DB-EA85-42B9-BB2D-18B76C3930D1', 'M17.9', 'Гонартроз неуточненный');
insert into icd (Id, Code, Description) values ('356C4C39-C5A4-4F4B-95BF-29D50525EBA0', 'M42.1', 'Остеохондроз позвоночника у взрослых');
insert into icd (Id, Code, Description) values ('9DB780BB-AA07-41E9-83D9-AE2D68B5E36A', 'M54.5', 'Боль внизу спины');
insert into icd (Id, Code, Description) values ('066F41F1-663F-4D2F-971B-145DA896257B', 'N30.0', 'Острый цистит');
insert into icd (Id, Code, Description) values ('60850E2A-E0B1-462F-8CF3-913995765381', 'N39.0', 'Инфекция мочевыводящих путей без установленной локализации');
insert into icd (Id, Code, Description) values ('C016FFD3-10EE-4714-A93D-1DD1C001F6B2', 'R50.9', 'Лихорадка неуточненная');
insert into icd (Id, Code, Description) values ('7E63C913-38E4-4161-8996-5697274E6C1F', 'R51', 'Головная боль');
insert into icd (Id, Code, Description) values ('5DF273CB-44B5-4394-80BA-D786281295F4', 'S93.4', 'Растяжение и перенапряжение капсульно-связочного аппарата голеностопного сустава');
insert into icd (Id, Code, Description) values ('79A217E0-46D3-4FEA-9E45-EDB98801C56C', 'T78.4', 'Аллергия неуточненная');
insert into icd (Id, Code, Description) values ('5BDC883B-F85F-422F-8875-69DE3AE23135', 'Z00.0', 'Общий медицинский осмотр');
insert into icd (Id, Code, Description) values ('18241B01-74BB-40F7-8526-5E117F1BFC4B', 'Z01.8', 'Другое уточненное специальное обследование');
