CREATE TABLE "PartnerTypes" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "ProductTypes" ("Id" serial PRIMARY KEY, "Name" text);
CREATE TABLE "Partners" (
    "Id" serial PRIMARY KEY,
    "Type" int REFERENCES "PartnerTypes",
    "Name" text,
    "Rating" smallint NOT NULL DEFAULT 0,
    "Phone" text,
    "Director" text,
    "Address" text,
    "Email" text
);
CREATE TABLE "Products" (
    "Id" serial PRIMARY KEY,
    "Type" int REFERENCES "ProductTypes",
    "Name" text,
    "Articul" text,
    "MinCost" real NOT NULL DEFAULT 0
);
-- Sales: no screen adds them, they are rows of this table.
CREATE TABLE "PartnerProducts" (
    "Id" serial PRIMARY KEY,
    "Partner" int NOT NULL REFERENCES "Partners",
    "Product" int NOT NULL REFERENCES "Products",
    "Amount" int NOT NULL,
    "SellDate" date NOT NULL
);

INSERT INTO "PartnerTypes" ("Name") VALUES ('ООО'), ('ЗАО'), ('ПАО'), ('ОАО');
INSERT INTO "ProductTypes" ("Name") VALUES ('Ламинат'), ('Плитка'), ('Паркет');
