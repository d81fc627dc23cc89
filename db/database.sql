-- database.mdb: the visitors, their visits and the form's settings.
-- Dates are kept as text 'yyyy-MM-dd HH:mm:ss', the form the Jet stand-in writes them in; the
-- text columns that the forms compare with = are "collate nocase", as Jet ignores case.
create table Visitors (
	VisitorId integer primary key autoincrement,
	Guid text collate nocase,
	Number integer,
	Policy text collate nocase,
	Surname text collate nocase,
	Name text collate nocase,
	FatherName text,
	Birthday datetime,
	Gender integer,
	SNILS text,
	Address text
);

create table Visits (
	VisitId integer primary key autoincrement,
	[Date] datetime,
	VisitorId integer,
	Form text collate nocase,
	ICD text,
	Diagnosis text,
	IllnessNature text,
	[Case] text
);

create table Settings (
	Login text,
	Password text,
	ServerUri text,
	Signature text,
	LPUTitle text,
	LPUDepartment text,
	LPUCode text,
	DoctorsCode text,
	DoctorsPositionCode text
);

insert into Settings (Login, Password, ServerUri, Signature, LPUTitle, LPUDepartment, LPUCode, DoctorsCode, DoctorsPositionCode)
values ('', '', 'net.tcp://localhost:9000/BAL', '', 'Городская поликлиника № 1', 'Терапевтическое отделение', '0101001', '1001', '27');
