/*
 * Entity Framework code-first migration that creates the Category, Product and Customer tables,
 * and drops them again on rollback. Product refers to Category through a nullable, indexed foreign
 * key. The explicitly implemented metadata members give Entity Framework the migration's
 * identifier and the serialized model the migration produces.
 */
namespace BelveVex.BusinessLogic.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed class First : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Entity Framework records this identifier in its migrations history table to mark the
        /// migration as applied, so it must stay unchanged once the migration has run anywhere.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "201202151502277_First"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            // Entity Framework compares this stored model with the model built from code to detect
            // pending changes, so it has to stay in step with what Up creates.
            get { return "H4sIAAAAAAAEAOy9B2AcSZYlJi9tynt/SvVK1+B0oQiAYBMk2JBAEOzBiM3mkuwdaUcjKasqgcplVmVdZhZAzO2dvPfee++999577733ujudTif33/8/XGZkAWz2zkrayZ4hgKrIHz9+fB8/Iv7Hv/cffPx7vFuU6WVeN0W1/Oyj3fHOR2m+nFazYnnx2Ufr9nz74KPf4+g3Th6fzhbv0p807fbQjt5cNp99NG/b1aO7d5vpPF9kzXhRTOuqqc7b8bRa3M1m1d29nZ2Du7s7d3MC8RHBStPHr9bLtljk/Af9eVItp/mqXWflF9UsLxv9nL55zVDTF9kib1bZNP/so9NnT/NFNX6ybopl3jTPq4ti+lF6XBYZ4fI6L8/fE7Gdh0DsI9sldXpKyLXXb65XOXf82UcnWZtfVPW134ra/V75dfABffSyrlZ53V6/ys877549/Si9G75/twvAvh55F+h89tHZsv10/6P0xboss0lJH5xnZZN/lK4+ffS6rer883yZ1/TW7GXWtnlNU3U2y3k4SpZHq09vR5mHd3f2QJm72XJZtVlL894bwAC6+Msg/LqtiZU+Sp8V7/LZ83x50c4t0l9k78wn94mfvloWxHj0Tluvc3+M8nen7xfZZXHBaHWwoD9n62nbfJS+yktu0MyLlfDGWL/8/e2Mps/qavGqKt2L9rvf/01WX+QtjaQaaPC6WtfTDmqP7zr22chUCu3r8JS++nVYynv1/wMcpdj+UBiq13UxtZ0+zafFIis/Sl/W9JvqyoOP0tfTDPD23hf4LQT7/Zje8fOHMr3h6UGmN1LxtZj+ZN201SKvvw7Xm3e/Dtv77/5/gO8Nul+D8Xd3PpTzjy9sn0Sk3U/f9/2nXz6xckMEfFNgDO8H4nSRFeUPfeAv59Xyfcm9936dDgnKcdNU04J5I1R9TmhD1E+Xs/QmCZZxeBqAMF+XbbEqiynh8NlH3+pRZANYaw0dWKdQQrg74/FuDzQJcl5DgrKS/L2mrbNi2falvlhOi1VW3oBF5724vhj0vDAPtqfuN0/zVb6EqN9A3w9HwfbUUWY3UerxXY9d+uqW3mnpjbw2wsSfPsPH+buuvyFfvs7bEOMiJ//JsWpvvntsE0JxPlgPhmXFG0AYFRjFw1iRLhCPLj1kPPPnNRsykd3JuoW82RH44+/N+i0kzAPkT0fX5oWDjSgZywj2u8d3JaDSDx7fHYi8Hn+RrVak/rxITD9JX0sYdrL9+v0DrYXAuDttIvGWxdb2RGY4u8g731LXhOmzom5asi7ZJINCPpktes1ux/amsx739+fNMKF5Bb+rhEViUicsfUWhEJ7R8BZQNOxw9Gc98mqKkDgrs3qDQ3lSlevF8mYFdDM0cT9i8OSbPsTHdztj6ym9Hh07XN2dmVvNm5W3D541o57ef9IG3xyisr7QnTLv49vPmL7Un7Dgi/eBx9FPCIk/uj2Mr8eTP0cc5MzNB7NQPMZhWDcK/uCrg0T2ApuAyIPB0m2gRQQ/+Ob2EDmY8AHxB7d/n4MJ/33+4PbvayThQ9CPbg9D44JAGOSjHzL79gx7t4ntXT+xf1vDrkY1sPY87m6etWdlpQlSINVlMYOFfX3dtPlijAbj17+oPCkLGq9r8EW2LM7zpn1Tvc2RMyYn4Osnam0Q3TSz8v8r2dpJcVGAIjcmFHpZiM2BamiFpa/lZVZP51ndy4INhqM8KEe9jTSNGrfbkXTQnt1MUe/Vn12CBlbyA+gZg+ylEWc/62lEQ6BvZNL/35Os+9ma91ieLTrxnFx6v8nx0mgNTXp547z0QXiZtBkNGEtm7wsiyKR9U0MLEmVRoHtfU/F8QB7MhfdfN0PVC82/Xg7tayW6NkSL72OlQNn3zWx9A11ayB1J/4YzWf3IvzuB6jp1PYFNqSzxa0jCJhXNtzDs+ya6NuW5YvDtlzeAd4mu/gDsV9EB3CZD9rOVIeuSPcxp9NknInfei0O0+kbyX313mJh2vYSmlb+e5k1x4UA8JpjLfBqwq21ztjyvjOR0MDJNOor0i7zNSLNnx3VbnGfTlr6eUhzJCw8/mZVrVuCTfHa2/HLdrtYtDTlfTMqAiJC+Tf1zki/E+fGXK14i/CaGQGgWME5fLp+si3Jm8X7Wt79DICDWatQxly2M+8W1hfSiF2oNAVLyPTXa6E2+WNFqaN58uXydXebDuN1Mw5Bij58W2UWdLXwKyieKyeuMeva6oA78N1x/9Cex62zx7uj/CQAA//8zFuO2jiMAAA=="; }
        }
        
        public override void Up()
        {
            // identity: true makes the database generate CategoryID. CategoryName may be null and
            // holds at most 50 characters.
            CreateTable(
                "Category",
                c => new
                    {
                        CategoryID = c.Long(nullable: false, identity: true),
                        CategoryName = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.CategoryID);
            
            // Category is created first because Product's foreign key references it. With
            // precision 18 and scale 2, Price keeps two decimal places and up to 16 digits before
            // the point, e.g. 19.99. CategoryID is nullable, so a product may have no category.
            // The index speeds lookups of products by category.
            CreateTable(
                "Product",
                c => new
                    {
                        ProductID = c.Long(nullable: false, identity: true),
                        ProductName = c.String(maxLength: 50),
                        Price = c.Decimal(precision: 18, scale: 2),
                        CategoryID = c.Long(),
                    })
                .PrimaryKey(t => t.ProductID)
                .ForeignKey("Category", t => t.CategoryID)
                .Index(t => t.CategoryID);
            
            // Customer has no key relation to the other two tables, and every column except
            // CustomerID may be null.
            CreateTable(
                "Customer",
                c => new
                    {
                        CustomerID = c.Long(nullable: false, identity: true),
                        CustomerName = c.String(maxLength: 100),
                        Age = c.Short(),
                        DOB = c.DateTime(),
                        Email = c.String(maxLength: 100),
                        Phone = c.String(maxLength: 20),
                    })
                .PrimaryKey(t => t.CustomerID);
            
        }
        
        public override void Down()
        {
            // Down undoes Up in reverse order. The index and foreign key on Product go first, and
            // Product is dropped before Category, because a table cannot be dropped while a
            // foreign key still references it.
            DropIndex("Product", new[] { "CategoryID" });
            DropForeignKey("Product", "CategoryID", "Category");
            DropTable("Customer");
            DropTable("Product");
            DropTable("Category");
        }
    }
}
