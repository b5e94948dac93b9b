<?xml version="1.0" encoding="UTF-8"?>
<!-- Sprawdzenie deklaracji przed wysłaniem (CheckXML): przerywa przekształcenie komunikatem, gdy
     brak wymaganego pola. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text"/>

  <xsl:template match="/">
    <xsl:if test="normalize-space(/*/*[local-name() = 'Podmiot1']/*/*[local-name() = 'NIP']) = ''">
      <xsl:message terminate="yes">Brak numeru NIP podmiotu (Podmiot1/NIP). Uzupełnij dane i wyeksportuj deklarację ponownie.</xsl:message>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
