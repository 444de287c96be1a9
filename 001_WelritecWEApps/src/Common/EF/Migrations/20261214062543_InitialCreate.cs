using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welritec.WE.Apps.Common.EF.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppUsers",
                columns: table => new
                {
                    UserName = table.Column<string>(type: "TEXT", maxLength: 450, nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 450, nullable: true),
                    Address = table.Column<string>(type: "TEXT", maxLength: 450, nullable: true),
                    UserRole = table.Column<byte>(type: "INTEGER", nullable: false),
                    Constituency_Id = table.Column<int>(type: "INTEGER", nullable: true),
                    PollingStation_Id = table.Column<int>(type: "INTEGER", nullable: true),
                    Constituency = table.Column<string>(type: "TEXT", nullable: true),
                    PollingStation = table.Column<string>(type: "TEXT", nullable: true),
                    Designation = table.Column<string>(type: "TEXT", maxLength: 450, nullable: true),
                    CNIC = table.Column<long>(type: "INTEGER", nullable: true),
                    ETag = table.Column<string>(type: "TEXT", nullable: true),
                    IsActive = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppUsers", x => x.UserName);
                });

            migrationBuilder.CreateTable(
                name: "Locations",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    GeolocationType = table.Column<int>(type: "INTEGER", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Parent = table.Column<string>(type: "TEXT", nullable: true),
                    Tag = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    VoterCount = table.Column<int>(type: "INTEGER", nullable: false),
                    JsonData = table.Column<string>(type: "TEXT", nullable: true),
                    DownSyncTime = table.Column<long>(type: "INTEGER", nullable: false),
                    UpSyncTime = table.Column<long>(type: "INTEGER", nullable: false),
                    JobStartedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    DownStatus = table.Column<byte>(type: "INTEGER", nullable: false),
                    UpStatus = table.Column<byte>(type: "INTEGER", nullable: false),
                    Lat = table.Column<double>(type: "REAL", nullable: false),
                    Long_ = table.Column<double>(type: "REAL", nullable: false),
                    UserName = table.Column<string>(type: "TEXT", maxLength: 450, nullable: true),
                    DownloadPercentage_ = table.Column<double>(type: "REAL", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Locations", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "VoterAccessLogs",
                columns: table => new
                {
                    VoterId = table.Column<int>(type: "INTEGER", nullable: false),
                    TimeStamp = table.Column<long>(type: "INTEGER", nullable: false),
                    UserName = table.Column<string>(type: "TEXT", nullable: true),
                    Lat = table.Column<double>(type: "REAL", nullable: false),
                    Long_ = table.Column<double>(type: "REAL", nullable: false),
                    RecordAccessType = table.Column<byte>(type: "INTEGER", nullable: false),
                    PropertyName = table.Column<string>(type: "TEXT", nullable: true),
                    PropertyValue = table.Column<string>(type: "TEXT", nullable: true),
                    SyncStatus = table.Column<byte>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VoterAccessLogs", x => new { x.VoterId, x.TimeStamp });
                });

            migrationBuilder.CreateTable(
                name: "Voters",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    PkVoteId = table.Column<int>(type: "INTEGER", nullable: false),
                    NationalId = table.Column<long>(type: "INTEGER", nullable: false),
                    ElectionId = table.Column<int>(type: "INTEGER", nullable: false),
                    Gender = table.Column<byte>(type: "INTEGER", nullable: false),
                    Phone = table.Column<string>(type: "TEXT", nullable: true),
                    PS_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    PS = table.Column<string>(type: "TEXT", nullable: true),
                    BCode_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    BCode = table.Column<string>(type: "TEXT", nullable: true),
                    Area = table.Column<string>(type: "TEXT", nullable: true),
                    NA = table.Column<string>(type: "TEXT", nullable: true),
                    TS = table.Column<long>(type: "INTEGER", nullable: false),
                    RV = table.Column<byte>(type: "INTEGER", nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatesAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserName = table.Column<string>(type: "TEXT", maxLength: 450, nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastSync = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    PollAddress = table.Column<string>(type: "TEXT", nullable: true),
                    City = table.Column<string>(type: "TEXT", nullable: true),
                    Party_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Lat = table.Column<double>(type: "REAL", nullable: false),
                    Long_ = table.Column<double>(type: "REAL", nullable: false),
                    SNo = table.Column<short>(type: "INTEGER", nullable: false),
                    GNo = table.Column<string>(type: "TEXT", nullable: true),
                    NameBytes = table.Column<byte[]>(type: "BLOB", nullable: true),
                    FNameBytes = table.Column<byte[]>(type: "BLOB", nullable: true),
                    AddressBytes = table.Column<byte[]>(type: "BLOB", nullable: true),
                    Age = table.Column<byte>(type: "INTEGER", nullable: false),
                    PartyAffiliations = table.Column<byte>(type: "INTEGER", nullable: false),
                    UC = table.Column<string>(type: "TEXT", nullable: true),
                    PA = table.Column<string>(type: "TEXT", nullable: true),
                    MemberShipType = table.Column<byte>(type: "INTEGER", nullable: false),
                    ReadTimeStamp = table.Column<long>(type: "INTEGER", nullable: false),
                    PrviousPartyId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Voters", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "VoterContacts",
                columns: table => new
                {
                    VoterId = table.Column<int>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", nullable: false),
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    ContactType = table.Column<byte>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VoterContacts", x => new { x.VoterId, x.Value });
                    table.ForeignKey(
                        name: "FK_VoterContacts_Voters_VoterId",
                        column: x => x.VoterId,
                        principalTable: "Voters",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AppUsers");

            migrationBuilder.DropTable(
                name: "Locations");

            migrationBuilder.DropTable(
                name: "VoterAccessLogs");

            migrationBuilder.DropTable(
                name: "VoterContacts");

            migrationBuilder.DropTable(
                name: "Voters");
        }
    }
}
