<?xml version="1.0" encoding="UTF-8"?>
<!-- Wstępne przekształcenie eksportu deklaracji (płaski XML z pliku .EDK): nagłówek, podmiot
     i pozycje szczegółowe. Wspólne dla wszystkich typów i wersji deklaracji. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="UTF-8" indent="yes"/>

  <xsl:template match="/Deklaracja">
    <Deklaracja>
      <Naglowek>
        <KodFormularza><xsl:value-of select="DeklTyp"/></KodFormularza>
        <WariantFormularza><xsl:value-of select="DeklWer"/></WariantFormularza>
        <CelZlozenia>
          <xsl:choose>
            <xsl:when test="Cel = 'K' or CelK = 'X'">2</xsl:when>
            <xsl:otherwise>1</xsl:otherwise>
          </xsl:choose>
        </CelZlozenia>
        <xsl:choose>
          <xsl:when test="DeklRMDo">
            <Rok><xsl:value-of select="substring(DeklRMDo, 1, 4)"/></Rok>
            <Miesiac><xsl:value-of select="number(substring(DeklRMDo, 5))"/></Miesiac>
          </xsl:when>
          <xsl:otherwise>
            <Rok><xsl:value-of select="DeklRokDo"/></Rok>
          </xsl:otherwise>
        </xsl:choose>
      </Naglowek>
      <Podmiot1>
        <xsl:copy-of select="OsobaFizyczna | OsobaNiefizyczna"/>
      </Podmiot1>
      <PozycjeSzczegolowe>
        <xsl:copy-of select="*[starts-with(local-name(), 'P_')]"/>
      </PozycjeSzczegolowe>
    </Deklaracja>
  </xsl:template>
</xsl:stylesheet>
